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

        /// <summary>
        /// Where the strip is docked now (the same as <see cref="NewDock"/>).
        /// </summary>
        public UiDockStyle Dock
        {
            get { return NewDock; }
        }

        /// <summary>
        /// The strip's position in its dock (or on the screen when it floats).
        /// </summary>
        public System.Drawing.Point Location { get; set; }
    }
}
