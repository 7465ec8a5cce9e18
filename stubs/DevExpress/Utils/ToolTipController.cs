// Stands in for DevExpress: shows tooltips for the controls it serves, through a Windows Forms ToolTip.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ToolTipController : Component
    {
        private readonly ToolTip m_toolTip = new ToolTip();

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool KeepWhileHovered { get; set; }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;

        public event HyperlinkClickEventHandler HyperlinkClick;

        /// <summary>Shows the tooltip on the control unless a BeforeShow handler cancels it.</summary>
        public void ShowHint(SuperToolTip superTip, Control control)
        {
            var e = new ToolTipControllerShowEventArgs { SuperTip = superTip, ToolTip = superTip?.ToString() };
            BeforeShow?.Invoke(this, e);
            if (e.Show && control != null)
                m_toolTip.SetToolTip(control, e.ToolTip);
        }

        /// <summary>The text a shown item's tooltip gets: its own, or none where a BeforeShow handler cancels it.</summary>
        internal string TextToShow(SuperToolTip superTip, string toolTip)
        {
            var e = new ToolTipControllerShowEventArgs { SuperTip = superTip, ToolTip = toolTip };
            BeforeShow?.Invoke(this, e);
            return e.Show ? e.ToolTip : string.Empty;
        }

        /// <summary>Shows the text at a point of the screen, over the active window, unless a BeforeShow handler cancels it.</summary>
        public void ShowHint(string toolTip, System.Drawing.Point screenLocation)
        {
            var e = new ToolTipControllerShowEventArgs { ToolTip = toolTip };
            BeforeShow?.Invoke(this, e);
            Form window = Form.ActiveForm;
            if (e.Show && window != null)
                m_toolTip.Show(e.ToolTip, window, window.PointToClient(screenLocation));
        }

        public void HideHint()
        {
            m_toolTip.RemoveAll();
        }

        /// <summary>Follows a link of a tooltip: raises HyperlinkClick.</summary>
        public void OnHyperlinkClick(string link)
        {
            HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
