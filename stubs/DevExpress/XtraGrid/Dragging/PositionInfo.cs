// Stands in for DevExpress: where a dragged column or band would drop: its place, bounds and whether the drop is allowed.
using System.Drawing;

namespace DevExpress.XtraGrid.Dragging
{
    public class PositionInfo
    {
        protected int fIndex = -1;

        public int Index
        {
            get { return fIndex; }
        }

        public bool Valid { get; set; }

        public Rectangle Bounds { get; set; }

        public bool InGroupPanel { get; set; }

        internal void SetPlace(int index)
        {
            fIndex = index;
        }

        /// <summary>Whether two positions are the same drop.</summary>
        public virtual bool IsEquals(PositionInfo pi)
        {
            return pi != null && pi.GetType() == GetType() && pi.fIndex == fIndex && pi.Valid == Valid && pi.InGroupPanel == InGroupPanel && pi.Bounds == Bounds;
        }
    }
}
