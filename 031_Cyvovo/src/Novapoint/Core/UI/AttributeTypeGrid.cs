/*
 * Implements a read-only, single-selection grid of AttributeTypeGridRow items. It has a filling
 * text column, which is also the sort column, and a hidden group column that becomes the
 * GroupColumn when UseGrouping is on. Key handling sits in ProcessKeyDown, which OnKeyDown routes
 * this grid's own keys through and which other code can call with its own KeyEventArgs. Every key
 * it handles is marked handled and its key press suppressed. Paging hit-tests fixed points near
 * the viewport's top and bottom edges to find rows, then moves selection, focus and the scroll
 * offset together.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    internal sealed class AttributeTypeGrid : GridBase
    {
        #region Constructors

        public AttributeTypeGrid()
        {
            // Fills the free width, sorts ascending first, and is set as PrimaryGrid.SortColumn
            // below.
            TextColumn = new GridColumn("Text")
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.Fill,
                ResizeBehavior = ElementResizeBehavior.FillAvailableSpace,
                Width = 300,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.AscendingFirst,
                Visible = true
            };
            // Kept hidden; it serves only as the grouping column that UseGrouping switches on and
            // off.
            GroupTextColumn = new GridColumn("Group")
            {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.Fill,
                ResizeBehavior = ElementResizeBehavior.FixedSize,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.DisableAutoSorting,
                Visible = false,
                HeaderText = "Something else"
            };

            Dock = DockStyle.Fill;

            Columns.AddRange(new[] { TextColumn, GroupTextColumn });
            ShowColumnHeaders = false;
            AllowMultipleSelection = false;
            SelectionGranularity = SelectionGranularity.Row;
            ReadOnly = true;
            HideSelection = false;
            AllowGroupCollapse = true;
            // The 21-pixel group heading height equals the step the hit-testing helpers use when
            // probing rows.
            PrimaryGrid.GroupHeadingHeight = 21;
            PrimaryGrid.SortColumn = TextColumn;
            //This only exists here to get rid of the filter symbol.
            ShowSearchIconWatermark = false;
            WatermarkText = Resources.AttributeTypes;
        }
        #endregion

        #region Properties
        public GridColumn TextColumn { get; }

        public GridColumn GroupTextColumn { get; }

        /// <summary>
        /// Reads true only while GroupTextColumn (or any other column) is the GroupColumn. Setting
        /// false clears grouping entirely.
        /// </summary>
        public bool UseGrouping
        {
            get { return GroupColumn != null; }
            set { GroupColumn = value ? GroupTextColumn : null; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each row applies the filter to itself. If no row is then selected, the first visible row
        /// is selected, and with nothing visible the selection stays empty.
        /// </summary>
        public void FilterRows(string filterText)
        {
            foreach (var row in Rows.OfType<AttributeTypeGridRow>())
            {
                row.ApplyFilter(filterText);
            }

            if (SelectedRow == null)
            {
                var firstViewableRow = PrimaryGrid.GetFirstVisibleRow();
                if (firstViewableRow != null)
                {
                    SelectRow(firstViewableRow);
                }
            }
        }

        /// <summary>
        /// Goes through the overridden OnMouseWheel, so the bounds check applies to forwarded
        /// events too.
        /// </summary>
        public void DoMouseWheel(MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        public event EventHandler Confirmed;
        internal void OnConfirmed()
        {
            Confirmed?.Invoke(this, EventArgs.Empty);
        }

        public void PageDown()
        {
            GotoNextPage(false);
        }

        public void PageUp()
        {
            GotoNextPage(true);
        }
        #endregion

        /// <summary>
        /// Up and Down move focus from the focused row and are consumed even when no row is
        /// focused.
        /// </summary>
        internal void ProcessKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                var direction = e.KeyCode == Keys.Down ? FocusAdvanceDirection.Forward : FocusAdvanceDirection.Backward;
                var row = FocusedRow;
                if (row != null)
                {
                    row.AdvanceFocus(direction);

                    // Moving up to the first visible row resets the scroll to 0. Otherwise, a
                    // selected row whose top is exactly at the scroll offset scrolls the view up
                    // one pixel.
                    if (direction == FocusAdvanceDirection.Backward)
                    {
                        var selectedRow = SelectedRow;

                        if (SelectedRow == PrimaryGrid.GetFirstVisibleRow())
                        {
                            VScrollOffset = 0;
                        }
                        else if (selectedRow != null)
                        {
                            if (selectedRow.Bounds.Top == VScrollOffset)
                                VScrollOffset -= 1;
                        }
                    }
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Next)
            {
                PageDown();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Prior)
            {
                PageUp();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Return)
            {
                OnConfirmed();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Right && e.Modifiers == (Keys.Shift | Keys.Control))
            {
                ExpandAllGroups();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Left && e.Modifiers == (Keys.Shift | Keys.Control))
            {
                CollapseAllGroups();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Home && e.Control)
            {
                VScrollOffset = 0;
                var firstVisibleRow = PrimaryGrid.GetFirstVisibleRow();
                if (firstVisibleRow != null)
                {
                    FocusedElement = firstVisibleRow;
                    firstVisibleRow.Selected = true;
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.End && e.Control)
            {
                // Setting int.MaxValue asks for the furthest scroll. The last row is then found
                // from the VScrollOffset read back afterwards.
                VScrollOffset = int.MaxValue;
                var lastrow = GetLastViewableRow(VScrollOffset);
                if (lastrow != null)
                {
                    FocusedElement = lastrow;
                    lastrow.Selected = true;
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
        #region Protected methods

        /// <summary>
        /// Wheel events are ignored when their point lies left of or above the control, or more
        /// than one pixel beyond its width or height.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.X < 0 || e.X > Width + 1)
                return;
            if (e.Y < 0 || e.Y > Height + 1)
                return;
            base.OnMouseWheel(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Convert.ToChar(Keys.Return) is '\r', so Enter raises Confirmed here as well as
            // through ProcessKeyDown.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                OnConfirmed();
                e.Handled = true;
                return;
            }

            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            ProcessKeyDown(this, e);
            if (e.Handled)
                return;
            base.OnKeyDown(e);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// First selected AttributeTypeGridRow, or null; any other selected elements are ignored.
        /// </summary>
        public AttributeTypeGridRow SelectedRow
        {
            get { return SelectedElements.OfType<AttributeTypeGridRow>().FirstOrDefault(); }
        }

        public void CollapseAllGroups()
        {
            foreach (GridGroup group in PrimaryGrid.Groups.Cast<GridGroup>())
            {
                group.Expanded = false;
            }
        }

        public void ExpandAllGroups()
        {
            foreach (GridGroup group in PrimaryGrid.Groups.Cast<GridGroup>())
            {
                group.Expanded = true;
            }
        }

        #endregion
        /// <summary>
        /// Probes x 20 from 18 pixels below the viewport top downward in 21-pixel steps. It returns
        /// the first AttributeTypeGridRow and stops with null at the first point with no element.
        /// Example: offset 100 and height 200 probe y 118, 139, 160 and so on while below 300.
        /// </summary>
        private AttributeTypeGridRow GetFirstViewableRow(int scrollOffset)
        {
            int height = ScrollableViewportBounds.Height;

            Point p = new Point(20, scrollOffset + 18);
            while (p.Y < scrollOffset + height)
            {
                GridElement el = GetElementAt(p);
                if (el == null)
                    return null;
                AttributeTypeGridRow row = el as AttributeTypeGridRow;
                if (row != null)
                    return row;

                p.Y += 21;
            }
            return null;
        }

        /// <summary>
        /// Probes from 18 pixels above the viewport bottom upward in 21-pixel steps, skipping empty
        /// points and non-row elements until the offset is reached. Example: offset 0 and height
        /// 200 probe 182, 161 and so on down to 14.
        /// </summary>
        private AttributeTypeGridRow GetLastViewableRow(int scrollOffset)
        {
            Point p = new Point(20, scrollOffset + ScrollableViewportBounds.Height - 18);
            while (p.Y > scrollOffset)
            {
                AttributeTypeGridRow row = GetElementAt(p) as AttributeTypeGridRow;
                if (row != null)
                    return row;

                p.Y -= 21;
            }
            return null;
        }

        /// <summary>
        /// Single probe, so the result may be a group heading or null.
        /// </summary>
        private GridElement GetFirstViewableElement(int scrollOffset)
        {
            Point p = new Point(20, scrollOffset + 18);
            return GetElementAt(p);
        }

        private GridElement GetLastViewableElement(int scrollOffset)
        {
            Point p = new Point(20, scrollOffset + ScrollableViewportBounds.Height - 18);
            return GetElementAt(p);
        }

        /// <summary>
        /// Hit-tests at initialY and walks past group headings in the given direction. The result
        /// is null when the point is empty, the walk runs out, or a non-row element is reached.
        /// </summary>
        private AttributeTypeGridRow GetNextRow(bool up, int initialY)
        {
            FocusAdvanceDirection dir = (up ? FocusAdvanceDirection.Backward : FocusAdvanceDirection.Forward);
            FocusableGridElement elem = GetElementAt(new Point(20, initialY)) as FocusableGridElement;

            while (elem is GridGroup)
            {
                elem = elem.GetNextElement(dir);
            }

            return elem as AttributeTypeGridRow;
        }

        /// <summary>
        /// First press: if the edge row differs from the selection, only the selection moves to
        /// that edge. Otherwise the view shifts so the selected row sits at the opposite edge, and
        /// the new edge row is selected. Example: down with height 200 and the row's top at 380
        /// gives offset 379, probing y 561. Failing that, the row two pixels beyond the viewport is
        /// made visible. As a last resort the view scrolls a full height.
        /// </summary>
        private void GotoNextPage(bool up)
        {
            int scrollOffset = VScrollOffset;
            int height = ScrollableViewportBounds.Height;

            AttributeTypeGridRow oldRow = SelectedRow;
            AttributeTypeGridRow row = (up ? GetFirstViewableRow(VScrollOffset) : GetLastViewableRow(VScrollOffset));
            if (row != null)
            {
                if (row != oldRow)
                {
                    row.Selected = true;
                    FocusedElement = row;
                    return;
                }
                scrollOffset = (up ? System.Math.Max(0, row.Bounds.Bottom - height) : row.Bounds.Top - 1);
                AttributeTypeGridRow newRow = (up ? GetFirstViewableElement(scrollOffset) : GetLastViewableElement(scrollOffset)) as AttributeTypeGridRow;
                if (newRow != null)
                {
                    newRow.Selected = true;
                    FocusedElement = newRow;
                    VScrollOffset = scrollOffset;
                    return;
                }
            }
            // Uses scrollOffset, which already holds the shifted value when the earlier step found
            // a row but no element at the new edge.
            int y = (up ? scrollOffset - 2 : scrollOffset + height + 2);
            AttributeTypeGridRow nextRow = GetNextRow(up, y);
            if (nextRow != null)
            {
                nextRow.EnsureVisible();
                nextRow.Selected = true;
                FocusedElement = nextRow;
                return;
            }

            VScrollOffset = (up ? VScrollOffset - height : VScrollOffset + height);

            row = (up ? GetFirstViewableRow(VScrollOffset) : GetLastViewableRow(VScrollOffset));
            if (row != null)
            {
                row.Selected = true;
                FocusedElement = row;
            }
        }
    }
}
