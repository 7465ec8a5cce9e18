using System;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Tells where a toolstrip was docked before and is docked now.
    /// </summary>
    public class DockingChangedEventArgs : EventArgs
    {
        public DockingChangedEventArgs(UiDockStyle oldDock, UiDockStyle newDock)
        {
            OldDock = oldDock;
            NewDock = newDock;
        }

        public UiDockStyle OldDock { get; }

        public UiDockStyle NewDock { get; }
    }
}
