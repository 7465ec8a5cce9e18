// Stands in for DevExpress: makes banded grid views.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Registrator
{
    public class BandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName
        {
            get { return "BandedGridView"; }
        }

        public override BaseView CreateView(GridControl grid)
        {
            return new BandedGridView(grid);
        }
    }
}
