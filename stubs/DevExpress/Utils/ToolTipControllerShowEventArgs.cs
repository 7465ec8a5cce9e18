// Stands in for DevExpress: the arguments of ToolTipController.BeforeShow.
using System;

namespace DevExpress.Utils
{
    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs()
        {
            Show = true;
        }

        public SuperToolTip SuperTip { get; set; }

        public string ToolTip { get; set; }

        /// <summary>False cancels the tooltip.</summary>
        public bool Show { get; set; }
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
}
