// Stands in for DevExpress: works out where a column or band dragged over a banded view drops, and moves it there.
using System;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Dragging
{
    public class BandedGridDragManager : GridDragManager
    {
        public BandedGridDragManager(BandedGridView view) : base(view)
        {
        }

        public new BandedGridView View
        {
            get { return (BandedGridView)base.View; }
        }

        public new BandedGridViewInfo ViewInfo
        {
            get { return (BandedGridViewInfo)View.ViewInfoCore; }
        }

        protected override ColumnPositionInfo CreateColumnPositionInfo()
        {
            return new BandedColumnPositionInfo();
        }

        protected virtual BandPositionInfo CreateBandPositionInfo()
        {
            return new BandPositionInfo();
        }

        protected override PositionInfo CalcColumnDrag(GridHitInfo hit, GridColumn column)
        {
            if (hit.InGroupPanel) return CalcInGroupPanel(hit.HitPoint, column);
            var pos = (BandedColumnPositionInfo)CreateColumnPositionInfo();
            var bcolumn = column as BandedGridColumn;
            if (bcolumn == null) return pos;
            var band = ViewInfo.CalcBandHitInfo(hit.HitPoint);
            if (band == null || band.Band.HasChildren) return pos;
            var info = CalcColumnInfoCore(band.Columns, hit, band.Bounds);
            var result = UpdateBandedColumnPositionInfo(bcolumn, info, band.Band);
            return CheckColumnOptions(column, result) ? result : pos;
        }

        /// <summary>The position for a column dropped into a band at the place worked out.</summary>
        protected PositionInfo UpdateBandedColumnPositionInfo(BandedGridColumn column, ColumnDropInfo info, GridBand band)
        {
            var pos = (BandedColumnPositionInfo)CreateColumnPositionInfo();
            pos.SetBand(band);
            int index = info.PositionInfo.Index;
            if (column.OwnerBand == band && column.ColVIndex >= 0 && column.ColVIndex < index) index--;
            pos.SetPlace(index);
            pos.Bounds = info.PositionInfo.Bounds;
            pos.Valid = info.PositionInfo.Valid;
            return pos;
        }

        protected override bool CheckColumnOptions(GridColumn column, PositionInfo pos)
        {
            if (!base.CheckColumnOptions(column, pos)) return false;
            var bpos = pos as BandedColumnPositionInfo;
            return bpos == null || !(column is BandedGridColumn bc) || bc.OwnerBand == bpos.Band || bc.OwnerBand == null;
        }

        protected override void EndDragColumnCore(GridColumn column)
        {
            var pos = LastPosition as BandedColumnPositionInfo;
            if (pos == null || !pos.Valid || pos.InGroupPanel || pos.Index < 0 || !(column is BandedGridColumn bcolumn))
            {
                base.EndDragColumnCore(column);
                return;
            }
            View.BeginUpdate();
            try
            {
                column.Visible = true;
                pos.Band.Columns.MoveTo(pos.Index, bcolumn);
            }
            finally
            {
                View.EndUpdate();
            }
        }

        /// <summary>Works out (and keeps) where a band dragged to a point drops: before the band under it.</summary>
        public PositionInfo DragBand(GridBand band, System.Drawing.Point point)
        {
            var pos = CreateBandPositionInfo();
            var target = ViewInfo.CalcBandHitInfo(point);
            var collection = band.Collection ?? View.Bands;
            pos.SetDestination(collection);
            pos.SetPlace(target != null && collection.Contains(target.Band) ? collection.IndexOf(target.Band) : collection.Count);
            pos.Valid = band.OptionsBand.AllowMove && View.OptionsCustomization.AllowBandMoving;
            if (target != null) pos.Bounds = target.Bounds;
            LastPosition = pos;
            return pos;
        }

        public void DropBand(GridBand band)
        {
            EndDragBandCore(band);
            LastPosition = null;
        }

        protected virtual void EndDragBandCore(GridBand band)
        {
            var pos = LastPosition as BandPositionInfo;
            if (pos == null || !pos.Valid) return;
            band.Visible = true;
            (pos.DestinationCollection ?? View.Bands).MoveTo(Math.Max(0, pos.Index), band);
        }
    }
}
