// Stands in for DevExpress: a panel shown as a drop-down of a bar button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraBars
{
    public class PopupControlContainer : UserControl, ISupportInitialize
    {
        private ToolStripDropDown m_dropDown;

        public PopupControlContainer()
        {
            Visible = false;
        }

        public BarManager Manager { get; set; }

        /// <summary>
        /// Stored only, as is ShowCloseButton: the drop-down draws no size grip or close button,
        /// unlike DevExpress, which draws them when these are true.
        /// </summary>
        public bool ShowSizeGrip { get; set; }

        public bool ShowCloseButton { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public event CancelEventHandler BeforePopup;

        public event EventHandler CloseUp;

        /// <summary>Shows the panel as a drop-down at a screen point.</summary>
        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            HidePopup();
            Visible = true;
            m_dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            m_dropDown.Items.Add(new ToolStripControlHost(this) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = Size });
            m_dropDown.Closed += (s, a) => CloseUp?.Invoke(this, EventArgs.Empty);
            m_dropDown.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (m_dropDown == null) return;
            var dropDown = m_dropDown;
            m_dropDown = null;
            dropDown.Items.Clear();
            dropDown.Close();
            dropDown.Dispose();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
