// Stands in for DevExpress: what lies at a point of a grid view: a row, a column header, a cell.
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo()
        {
            RowHandle = DevExpress.XtraGrid.Views.Base.ColumnView.InvalidRowHandle;
        }

        public Point HitPoint { get; set; }

        public GridHitTest HitTest { get; set; }

        public int RowHandle { get; set; }

        public GridColumn Column { get; set; }

        public GridBand Band { get; set; }

        public bool InRow
        {
            get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator; }
        }

        public bool InRowCell
        {
            get { return HitTest == GridHitTest.RowCell; }
        }

        public bool InColumn
        {
            get { return HitTest == GridHitTest.Column; }
        }

        public bool InColumnPanel
        {
            get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge; }
        }

        /// <summary>True when the point is on a column header that is grouped.</summary>
        public bool InGroupColumn
        {
            get { return InColumn && Column != null && Column.GroupIndex >= 0; }
        }

        public bool InGroupPanel
        {
            get { return HitTest == GridHitTest.GroupPanel; }
        }

        public bool InBandPanel
        {
            get { return HitTest == GridHitTest.Band; }
        }

        public bool IsValid
        {
            get { return HitTest != GridHitTest.None; }
        }
    }
}
