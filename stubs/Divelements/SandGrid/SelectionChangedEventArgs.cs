// Stands in for Divelements SandGrid: the data of a grid's selection change.
using System;

namespace Divelements.SandGrid
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    /// <summary>The grid whose selection changed.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(SandGridBase grid)
        {
            Grid = grid;
        }

        public SandGridBase Grid { get; }
    }
}
