// Stands in for DevExpress: what lies at a point of a banded view.
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridHitInfo : GridHitInfo
    {
        public bool InBand
        {
            get { return HitTest == GridHitTest.Band; }
        }
    }
}
