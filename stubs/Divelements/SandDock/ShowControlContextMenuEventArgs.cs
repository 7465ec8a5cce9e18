// Stands in for Divelements SandDock (TD.SandDock): the data of a request for a dock control's context menu.
using System;
using System.Drawing;

namespace TD.SandDock
{
    public delegate void ShowControlContextMenuEventHandler(object sender, ShowControlContextMenuEventArgs e);

    /// <summary>The dock control whose tab or title was right-clicked, and where (in its coordinates).</summary>
    public class ShowControlContextMenuEventArgs : EventArgs
    {
        public ShowControlContextMenuEventArgs(DockControl dockControl, Point position)
        {
            DockControl = dockControl;
            Position = position;
        }

        public DockControl DockControl { get; }

        public Point Position { get; }
    }
}
