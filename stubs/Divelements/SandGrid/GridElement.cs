// Stands in for Divelements SandGrid: the base of everything a grid lays out (rows, groups).
using System.Drawing;

namespace Divelements.SandGrid
{
    /// <summary>
    /// An element of a grid: it knows its grid and the bounds it was last laid out at.
    /// </summary>
    public abstract class GridElement
    {
        /// <summary>The object the caller keeps with the element.</summary>
        public object Tag { get; set; }

        /// <summary>The bounds of the element in the control's client area at the last layout.</summary>
        public Rectangle Bounds { get; internal set; }

        private InnerGrid m_OwnerGrid;

        /// <summary>The inner grid that holds the element.</summary>
        internal InnerGrid OwnerGrid
        {
            get { return m_OwnerGrid; }
            set { m_OwnerGrid = value; OnOwnerGridChanged(); }
        }

        /// <summary>Called when the element moves into or out of an inner grid.</summary>
        internal virtual void OnOwnerGridChanged()
        {
        }

        /// <summary>The inner grid (the primary grid or a nested one) that holds the element.</summary>
        public InnerGrid Grid
        {
            get { return OwnerGrid; }
        }

        /// <summary>The grid control that shows the element, or null while it is in none.</summary>
        internal SandGridBase Host
        {
            get { return OwnerGrid == null ? null : OwnerGrid.Host; }
        }

        /// <summary>True when the element is among the grid's selected elements.</summary>
        public bool Selected
        {
            get { return OwnerGrid != null && OwnerGrid.SelectedElements.Contains(this); }
            set
            {
                if (OwnerGrid == null || value == Selected)
                    return;
                if (value) OwnerGrid.SelectedElements.Add(this); else OwnerGrid.SelectedElements.Remove(this);
            }
        }

        /// <summary>Asks the grid to draw the element again.</summary>
        public void RedrawNeeded()
        {
            var grid = Host;
            if (grid != null)
                grid.Invalidate();
        }
    }
}
