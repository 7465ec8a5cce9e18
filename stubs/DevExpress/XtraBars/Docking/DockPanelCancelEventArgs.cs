// Stands in for DevExpress: the arguments of a panel about to dock; Cancel keeps it where it is.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelCancelEventArgs : CancelEventArgs
    {
        public DockPanelCancelEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; private set; }
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
}
