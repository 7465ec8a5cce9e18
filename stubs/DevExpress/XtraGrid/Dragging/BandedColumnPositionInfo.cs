// Stands in for DevExpress: where a dragged column of a banded view would drop: its band and place in it.
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Dragging
{
    public class BandedColumnPositionInfo : ColumnPositionInfo
    {
        protected GridBand fBand;

        public GridBand Band
        {
            get { return fBand; }
        }

        internal void SetBand(GridBand band)
        {
            fBand = band;
        }

        public override bool IsEquals(PositionInfo pi)
        {
            return base.IsEquals(pi) && ((BandedColumnPositionInfo)pi).fBand == fBand;
        }
    }
}
