// Stands in for Divelements SandDock (TD.SandDock): the data of a request for the list of open documents.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandDock
{
    public delegate void ActiveFilesListEventHandler(object sender, ActiveFilesListEventArgs e);

    /// <summary>The documents of a tab group, and the control and position to show the list at.</summary>
    public class ActiveFilesListEventArgs : EventArgs
    {
        public ActiveFilesListEventArgs(DockControl[] windows, Control control, Point position)
        {
            Windows = windows;
            Control = control;
            Position = position;
        }

        public DockControl[] Windows { get; }

        public Control Control { get; }

        public Point Position { get; }
    }
}
