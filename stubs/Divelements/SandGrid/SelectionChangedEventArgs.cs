// Stands in for Divelements SandGrid: the data of a grid's selection change.
using System;

namespace Divelements.SandGrid
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>The grid level whose selection changed.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(InnerGrid grid)
        {
            Grid = grid;
        }

        /// <summary>The inner grid (primary or nested) whose selection changed.</summary>
        public InnerGrid Grid { get; }
    }
}
