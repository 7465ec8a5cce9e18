// Stands in for DevExpress: the layout of a shown banded view, with its band headers.
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Views.BandedGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public class BandedGridViewInfo : GridViewInfo
    {
        public BandedGridViewInfo(BandedGridView view) : base(view)
        {
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        /// <summary>The band header under a point, with its shown columns, or null.</summary>
        public GridBandInfoArgs CalcBandHitInfo(Point point)
        {
            foreach (var band in View.LeafBands())
            {
                var columns = ColumnsInfo.Where(c => c.Column is BandedGridColumn bc && bc.OwnerBand == band).ToList();
                if (columns.Count == 0) continue;
                var bounds = columns.Select(c => c.Bounds).Aggregate(Rectangle.Union);
                bounds = new Rectangle(bounds.X, ViewRects.BandPanel.Y, bounds.Width, ViewRects.BandPanel.Height + ViewRects.ColumnPanel.Height);
                if (point.X < bounds.Left || point.X >= bounds.Right) continue;
                var info = new GridBandInfoArgs(band, bounds);
                foreach (var c in columns) info.Columns.Add(c);
                return info;
            }
            return null;
        }
    }
}
