// Stands in for Divelements SandDock (TD.SandDock): the data of an event about one dock control.
using System;

namespace TD.SandDock
{
    public delegate void DockControlEventHandler(object sender, DockControlEventArgs e);

    /// <summary>The dock control the event is about.</summary>
    public class DockControlEventArgs : EventArgs
    {
        public DockControlEventArgs(DockControl dockControl)
        {
            DockControl = dockControl;
        }

        public DockControl DockControl { get; }
    }
}
