// Stands in for DevExpress: a dock panel: docked on a side of its manager's form, filling it, or floating in its own window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>
    /// Unlike a DevExpress dock panel, this one draws no caption bar with close and auto-hide
    /// buttons; its menu opens on a right-click anywhere on its own surface.
    /// </summary>
    public class DockPanel : Panel
    {
        private DockingStyle m_dock = DockingStyle.Left;
        private Form m_floatForm;
        private ResizeEdge m_splitter;
        private bool m_shown = true;

        public DockPanel()
        {
            ID = Guid.NewGuid();
        }

        public Guid ID { get; set; }

        public DockManager DockManager { get; internal set; }

        /// <summary>0 for a panel docked to the form, 1 for one inside another panel.</summary>
        public int DockLevel
        {
            get { return Parent is DockPanel ? 1 : 0; }
        }

        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                if (value == DockingStyle.Float) ShowFloating();
                else DockTo(value);
            }
        }

        public Size FloatSize { get; set; } = new Size(300, 300);

        private void ShowFloating()
        {
            if (m_floatForm != null) return;
            var owner = DockManager?.Form as Form ?? FindForm();
            m_floatForm = new Form { Text = Text, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, ClientSize = FloatSize };
            m_floatForm.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; m_floatForm.Hide(); } };
            Parent?.Controls.Remove(this);
            base.Dock = DockStyle.Fill;
            m_floatForm.Controls.Add(this);
            if (owner != null) m_floatForm.Show(owner);
        }

        private void DockTo(DockingStyle style)
        {
            if (m_floatForm != null)
            {
                m_floatForm.Controls.Remove(this);
                m_floatForm.Dispose();
                m_floatForm = null;
            }
            base.Dock = style == DockingStyle.Top ? DockStyle.Top : style == DockingStyle.Bottom ? DockStyle.Bottom
                : style == DockingStyle.Right ? DockStyle.Right : style == DockingStyle.Fill ? DockStyle.Fill : DockStyle.Left;
            var form = DockManager?.Form;
            if (form != null && Parent == null) form.Controls.Add(this);
            PlaceSplitter();
        }

        /// <summary>A panel at a side of the form is resized by dragging the strip at its inner edge.</summary>
        private void PlaceSplitter()
        {
            if (base.Dock == DockStyle.Fill || Parent == null || Parent != DockManager?.Form)
            {
                m_splitter?.Parent?.Controls.Remove(m_splitter);
                return;
            }
            if (m_splitter == null) m_splitter = new ResizeEdge(this) { Width = 4, Height = 4, Visible = m_shown };
            m_splitter.Dock = base.Dock;
            m_splitter.Cursor = base.Dock == DockStyle.Left || base.Dock == DockStyle.Right ? Cursors.VSplit : Cursors.HSplit;
            if (m_splitter.Parent != Parent) Parent.Controls.Add(m_splitter);
            // Just in front of the panel, so that it docks after it, at its inner edge.
            if (Parent.Controls.GetChildIndex(m_splitter) > Parent.Controls.GetChildIndex(this))
                Parent.Controls.SetChildIndex(m_splitter, Parent.Controls.GetChildIndex(this));
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            PlaceSplitter();
        }

        /// <summary>The strip shows with the panel as set (Visible reads false while the form is not shown).</summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            m_shown = value;
            if (m_splitter != null) m_splitter.Visible = value;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) DockManager?.ShowPanelMenu(this, e.Location);
        }

        /// <summary>The strip at a side panel's inner edge: dragging it makes the panel wider or narrower.</summary>
        private sealed class ResizeEdge : Control
        {
            private readonly DockPanel m_panel;
            private Point m_start;
            private Size m_startSize;
            private bool m_dragging;

            public ResizeEdge(DockPanel panel)
            {
                m_panel = panel;
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                m_dragging = e.Button == MouseButtons.Left;
                m_start = MousePosition;
                m_startSize = m_panel.Size;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (!m_dragging) return;
                int dx = MousePosition.X - m_start.X, dy = MousePosition.Y - m_start.Y;
                switch (Dock)
                {
                    case DockStyle.Right: m_panel.Width = Math.Max(Width, m_startSize.Width - dx); break;
                    case DockStyle.Left: m_panel.Width = Math.Max(Width, m_startSize.Width + dx); break;
                    case DockStyle.Bottom: m_panel.Height = Math.Max(Height, m_startSize.Height - dy); break;
                    default: m_panel.Height = Math.Max(Height, m_startSize.Height + dy); break;
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                m_dragging = false;
            }
        }
    }
}
