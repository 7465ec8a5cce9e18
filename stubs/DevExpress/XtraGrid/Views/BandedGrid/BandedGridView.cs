// Stands in for DevExpress: a grid view whose columns stand in bands; the band headers are shown above the columns'.
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.BandedGrid.Customization;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        public BandedGridView()
        {
            Bands = new GridBandCollection(this, null);
        }

        public BandedGridView(GridControl grid) : this()
        {
            if (grid != null) GridControl = grid;
        }

        public GridBandCollection Bands { get; private set; }

        public override GridColumn CreateColumn()
        {
            return new BandedGridColumn();
        }

        /// <summary>The visible bands without children, in order, each with its visible columns.</summary>
        internal IEnumerable<GridBand> LeafBands()
        {
            return Leaves(Bands);
        }

        private static IEnumerable<GridBand> Leaves(IEnumerable<GridBand> bands)
        {
            foreach (var band in bands.Where(b => b.Visible))
            {
                if (band.HasChildren) foreach (var child in Leaves(band.Children)) yield return child;
                else yield return band;
            }
        }

        /// <summary>The shown columns: band by band, each band's columns in order, then any column outside a band.</summary>
        internal IList<GridColumn> ShownColumns()
        {
            var shown = new List<GridColumn>();
            foreach (var band in LeafBands()) shown.AddRange(band.Columns.Where(c => c.Visible));
            shown.AddRange(VisibleColumns.Where(c => !(c is BandedGridColumn bc) || bc.OwnerBand == null));
            return shown;
        }

        public new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridViewInfo ViewInfo
        {
            get { return (DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridViewInfo)ViewInfoCore; }
        }

        internal override DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo CreateViewInfo()
        {
            return new DevExpress.XtraGrid.Views.BandedGrid.ViewInfo.BandedGridViewInfo(this);
        }

        protected override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler()
        {
            return new DevExpress.XtraGrid.Views.BandedGrid.Handler.BandedGridHandler(this);
        }

        protected override CustomizationForm CreateCustomizationForm()
        {
            return new BandedCustomizationForm(this);
        }
    }
}
