// Stands in for Divelements SandBar (TD.SandBar): a tool bar that docks in a container or floats.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandBar
{
    /// <summary>
    /// A tool bar showing its items on a tool strip. It sits in a <see cref="ToolBarContainer"/>
    /// at a line and offset, or floats in a small window of its own.
    /// </summary>
    public class ToolBar : Control
    {
        private readonly ToolStrip m_Strip;
        private Form m_FloatingForm;
        private int m_DockLine;
        private int m_DockOffset;

        public ToolBar()
        {
            m_Strip = CreateStrip();
            m_Strip.Dock = DockStyle.Fill;
            m_Strip.GripStyle = ToolStripGripStyle.Hidden;
            m_Strip.CanOverflow = true;
            m_Strip.SizeChanged += (s, e) => FitToStrip();
            m_Strip.ItemAdded += (s, e) => FitToStrip();
            m_Strip.ItemRemoved += (s, e) => FitToStrip();
            Controls.Add(m_Strip);
            Items = new ToolbarItemCollection(() => m_Strip.Items);
            Height = m_Strip.PreferredSize.Height;
        }

        /// <summary>The tool strip the items are shown on.</summary>
        protected virtual ToolStrip CreateStrip()
        {
            return new ToolStrip();
        }

        public ToolbarItemCollection Items { get; }

        public ImageList ImageList
        {
            get { return m_Strip.ImageList; }
            set { m_Strip.ImageList = value; }
        }

        /// <summary>True when the bar may be dragged off into a floating window.</summary>
        public bool Tearable { get; set; } = true;

        public bool Movable { get; set; } = true;

        public bool Closable { get; set; } = true;

        /// <summary>True to show the items' shortcut keys in their tooltips.</summary>
        public bool ShowShortcutsInToolTips
        {
            get { return m_Strip.ShowItemToolTips; }
            set { m_Strip.ShowItemToolTips = value || m_Strip.ShowItemToolTips; }
        }

        public ToolBarSituation Situation
        {
            get { return m_FloatingForm != null ? ToolBarSituation.Floating : ToolBarSituation.Docked; }
        }

        /// <summary>The row of its container the bar sits on.</summary>
        public int DockLine
        {
            get { return m_DockLine; }
            set { m_DockLine = Math.Max(0, value); (Parent as ToolBarContainer)?.PerformLayout(); }
        }

        /// <summary>How far along its row the bar sits.</summary>
        public int DockOffset
        {
            get { return m_DockOffset; }
            set { m_DockOffset = Math.Max(0, value); (Parent as ToolBarContainer)?.PerformLayout(); }
        }

        /// <summary>Docks the bar into a container, at its line and offset.</summary>
        public void Redock(ToolBarContainer container)
        {
            if (container == null)
                return;
            var floating = m_FloatingForm;
            m_FloatingForm = null;
            Parent?.Controls.Remove(this);
            Dock = DockStyle.None;
            container.Controls.Add(this);
            UseRenderer(container.Manager);
            container.PerformLayout();
            if (floating != null)
            {
                floating.Controls.Clear();
                floating.Close();
                floating.Dispose();
            }
        }

        /// <summary>Takes the bar out of its container into a floating window at a screen location.</summary>
        public void Float(SandBarManager manager, Point location)
        {
            if (m_FloatingForm != null)
            {
                m_FloatingForm.Location = location;
                return;
            }
            var container = Parent as ToolBarContainer;
            Parent?.Controls.Remove(this);
            container?.PerformLayout();
            SetVertical(false);
            var size = m_Strip.PreferredSize;
            m_FloatingForm = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = location,
                ClientSize = new Size(Math.Max(size.Width, 40), size.Height),
                Text = Text,
                ControlBox = Closable
            };
            m_FloatingForm.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing && m_FloatingForm != null)
                {
                    e.Cancel = true;
                    Visible = false;
                    m_FloatingForm.Hide();
                }
            };
            Dock = DockStyle.Fill;
            m_FloatingForm.Controls.Add(this);
            UseRenderer(manager);
            var owner = manager?.OwnerForm;
            if (owner != null)
                m_FloatingForm.Show(owner);
            else
                m_FloatingForm.Show();
        }

        internal void UseRenderer(SandBarManager manager)
        {
            if (manager != null)
                m_Strip.Renderer = manager.Renderer.CreateToolStripRenderer();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (m_FloatingForm != null && Visible && !m_FloatingForm.Visible)
                m_FloatingForm.Show();
            (Parent as ToolBarContainer)?.PerformLayout();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_FloatingForm != null)
                m_FloatingForm.Text = Text;
        }

        private void FitToStrip()
        {
            if (m_FloatingForm != null)
                return;
            var size = m_Strip.PreferredSize;
            Size = new Size(size.Width, size.Height);
            (Parent as ToolBarContainer)?.PerformLayout();
        }

        /// <summary>The bar's length along its row: the strip's preferred size.</summary>
        internal Size PreferredStripSize
        {
            get { return m_Strip.PreferredSize; }
        }

        /// <summary>Lays the items out in a column (docked at the left or right) or a row.</summary>
        internal void SetVertical(bool vertical)
        {
            m_Strip.LayoutStyle = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
        }
    }
}
