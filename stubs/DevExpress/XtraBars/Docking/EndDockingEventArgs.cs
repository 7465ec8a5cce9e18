// Stands in for DevExpress: the arguments of a panel having docked.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraBars.Docking
{
    public class EndDockingEventArgs : EventArgs
    {
        public EndDockingEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; private set; }
    }

    public delegate void EndDockingEventHandler(object sender, EndDockingEventArgs e);
}
