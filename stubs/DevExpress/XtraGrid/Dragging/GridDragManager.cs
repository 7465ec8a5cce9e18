// Stands in for DevExpress: works out where a column dragged over a grid view drops, and moves it there (or hides it, or
// groups by it).
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Dragging
{
    public class GridDragManager
    {
        public GridDragManager(GridView view)
        {
            View = view;
        }

        public GridView View { get; private set; }

        /// <summary>The last drop position worked out.</summary>
        public PositionInfo LastPosition { get; protected set; }

        /// <summary>What was under the pointer when the drag started.</summary>
        public GridHitInfo DragStartHitInfo { get; protected set; } = new GridHitInfo();

        public GridViewInfo ViewInfo
        {
            get { return View.ViewInfoCore; }
        }

        /// <summary>Where a column dropped at a hit lands, with its drop bounds.</summary>
        public class ColumnDropInfo
        {
            public ColumnDropInfo(PositionInfo positionInfo)
            {
                PositionInfo = positionInfo;
            }

            public PositionInfo PositionInfo { get; private set; }
        }

        /// <summary>Works out (and keeps as LastPosition) where a column dragged to a point drops.</summary>
        public PositionInfo DragColumn(GridColumn column, Point point, bool fromCustomizationForm)
        {
            var hit = View.CalcHitInfo(point);
            if (fromCustomizationForm) DragStartHitInfo = new GridHitInfo { HitTest = GridHitTest.CustomizationForm, Column = column };
            LastPosition = CalcColumnDrag(hit, column);
            return LastPosition;
        }

        /// <summary>Drops the column at the last position worked out.</summary>
        public void DropColumn(GridColumn column)
        {
            EndDragColumnCore(column);
            LastPosition = null;
        }

        protected virtual ColumnPositionInfo CreateColumnPositionInfo()
        {
            return new ColumnPositionInfo();
        }

        protected virtual PositionInfo CalcColumnDrag(GridHitInfo hit, GridColumn column)
        {
            if (hit.InGroupPanel) return CalcInGroupPanel(hit.HitPoint, column);
            var pos = CreateColumnPositionInfo();
            if (IsPointOutsideControl(hit.HitPoint))
            {
                pos.SetPlace(-100);
                pos.Valid = column.OptionsColumn.AllowShowHide && View.OptionsCustomization.AllowQuickHideColumns;
                return pos;
            }
            var info = CalcColumnInfoCore(ViewInfo.ColumnsInfo, hit, ViewInfo.ViewRects.ColumnPanel);
            return CheckColumnOptions(column, info.PositionInfo) ? info.PositionInfo : pos;
        }

        /// <summary>The place among the columns shown in a rectangle that a point falls before.</summary>
        protected ColumnDropInfo CalcColumnInfoCore(GridColumnInfoArgsCollection columns, GridHitInfo hit, Rectangle rect)
        {
            var pos = CreateColumnPositionInfo();
            var list = columns.ToList();
            int index = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                var b = list[i].Bounds;
                if (hit.HitPoint.X < b.Left + b.Width / 2) { index = i; break; }
            }
            int x = index < list.Count ? list[index].Bounds.Left : (list.Count > 0 ? list[list.Count - 1].Bounds.Right : rect.Left);
            pos.SetPlace(index);
            pos.Bounds = new Rectangle(x, rect.Top, 2, rect.Height);
            pos.Valid = true;
            return new ColumnDropInfo(pos);
        }

        protected PositionInfo CalcInGroupPanel(Point point, GridColumn column)
        {
            var pos = CreateColumnPositionInfo();
            pos.InGroupPanel = true;
            pos.SetPlace(View.GroupCount);
            pos.Valid = View.OptionsCustomization.AllowGroup;
            return pos;
        }

        /// <summary>Whether the column's options allow the drop.</summary>
        protected virtual bool CheckColumnOptions(GridColumn column, PositionInfo pos)
        {
            if (pos == null || !pos.Valid) return false;
            if (!column.Visible) return column.OptionsColumn.AllowShowHide;
            return column.OptionsColumn.AllowMove && View.OptionsCustomization.AllowColumnMoving;
        }

        protected bool IsPointOutsideControl(Point point)
        {
            return View.GridControl == null || !View.GridControl.ClientRectangle.Contains(point);
        }

        protected virtual void EndDragColumnCore(GridColumn column)
        {
            var pos = LastPosition;
            if (pos == null || !pos.Valid) return;
            if (pos.InGroupPanel)
            {
                column.GroupIndex = pos.Index;
                View.LayoutChanged();
            }
            else if (pos.Index <= -100)
            {
                column.Visible = false;
            }
            else
            {
                column.VisibleIndex = Math.Max(0, pos.Index);
            }
        }

        public virtual void CancelDrag()
        {
            LastPosition = null;
        }
    }
}
