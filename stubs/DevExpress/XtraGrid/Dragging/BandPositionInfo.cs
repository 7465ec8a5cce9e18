// Stands in for DevExpress: where a dragged band would drop: its place in a band collection.
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Dragging
{
    public class BandPositionInfo : PositionInfo
    {
        protected GridBandCollection fDestinationCollection;

        public GridBandCollection DestinationCollection
        {
            get { return fDestinationCollection; }
        }

        internal void SetDestination(GridBandCollection collection)
        {
            fDestinationCollection = collection;
        }
    }
}
