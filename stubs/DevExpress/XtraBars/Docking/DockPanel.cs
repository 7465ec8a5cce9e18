// Stands in for DevExpress: a dock panel: docked on a side of its manager's form, filling it, or floating in its own window.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanel : Panel
    {
        private DockingStyle m_dock = DockingStyle.Left;
        private Form m_floatForm;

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
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right) DockManager?.ShowPanelMenu(this, e.Location);
        }
    }
}
