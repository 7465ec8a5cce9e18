/*
 * A read-only, single-selection grid for a drop-down that is driven from the keyboard. Its rows
 * can be filtered, grouped under collapsible headings, and confirmed with Return through the
 * Confirmed event. OnKeyDown sends every key to ProcessKeyDown first, and other controls can call
 * ProcessKeyDown directly. Paging and Ctrl+End do not walk the row list; they find rows by probing
 * screen positions at x = 20 in 21-pixel steps, so the selection follows what is actually visible.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Core.UI.DivElements.Extensions {
    /// <summary>
    /// Overrides the default grid implementation to
    /// remove mouse selection from the grid
    /// </summary>
    internal sealed class DropDownGrid : SandGrid.GridBase {

        /// <summary>
        /// Builds a visible text column sorted ascending and a hidden group column that UseGrouping
        /// assigns as the grouping column. Both are added before the grid options so that
        /// SortColumn can refer to TextColumn.
        /// </summary>
        public DropDownGrid() {
            TextColumn = new GridColumn("Text") {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.MainColumn,
                ResizeBehavior = ElementResizeBehavior.Relative,
                Width = 300,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.Ascending,
                Visible = true
            };

            GroupTextColumn = new GridColumn("Group") {
                AllowReorder = false,
                AutoSize = ColumnAutoSizeMode.MainColumn,
                ResizeBehavior = ElementResizeBehavior.Fixed,
                AllowEditing = false,
                AutoSortType = ColumnAutoSortType.None,
                Visible = false
            };

            Columns.AddRange(new GridColumn[] { TextColumn, GroupTextColumn });
            ShowColumnHeaders = false;
            AllowMultipleSelection = false;
            SelectionGranularity = SelectionGranularity.FullRow;
            ReadOnly = true;
            HideSelection = false;
            AllowGroupCollapse = true;
            PrimaryGrid.GroupHeadingHeight = 21;
            PrimaryGrid.SortColumn = TextColumn;
        }

        public GridColumn TextColumn { get; }
        public GridColumn GroupTextColumn { get; }

        /// <summary>
        /// Grouping is on exactly when GroupColumn is the hidden group column. Setting false clears
        /// GroupColumn, so rows are no longer grouped.
        /// </summary>
        public bool UseGrouping {
            get => GroupColumn != null;
            set => GroupColumn = value ? GroupTextColumn : null;
        }

        /// <summary>
        /// Each DropDownGridRow applies the filter itself, and rows of other types are skipped. The
        /// search watermark is shown only for non-blank filter text.
        /// </summary>
        public void FilterRows(string filterText) {
            foreach (DropDownGridRow row in Rows.OfType<DropDownGridRow>())
                row.ApplyFilter(filterText);

            ShowSearchIconWatermark = !string.IsNullOrWhiteSpace(filterText);

            // select the first row if nothing is currently selected.
            if (SelectedRow == null) {
                GridRow firstRow = PrimaryGrid.GetFirstVisibleRow();
                if (firstRow != null)
                    SelectRow(firstRow);
            }
        }

        public void DoMouseWheel(MouseEventArgs e) {
            OnMouseWheel(e);
        }

        public void PageDown() {
            GotoNextPage(false);
        }

        public void PageUp() {
            GotoNextPage(true);
        }

        /// <summary>
        /// Only DropDownGridRow selections count, so this is null when nothing or a group heading
        /// is selected.
        /// </summary>
        public DropDownGridRow SelectedRow => SelectedElements.OfType<DropDownGridRow>().FirstOrDefault();

        public void CollapseAllGroups() {
            foreach (GridGroup group in PrimaryGrid.Groups) group.Expanded = false;
        }

        public void ExpandAllGroups() {
            foreach (GridGroup group in PrimaryGrid.Groups) group.Expanded = true;
        }

        public event EventHandler Confirmed;

        internal void OnConfirmed() {
            Confirmed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Up and Down move focus along the grid's own focus order, and they are swallowed even
        /// when no row has focus. Modifiers must match exactly, so Ctrl+Shift+Alt+Right is not
        /// caught. Keys not listed here stay unhandled and reach the base grid.
        /// </summary>
        internal void ProcessKeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
                FocusAdvanceDirection direction = e.KeyCode == Keys.Down ? FocusAdvanceDirection.Next : FocusAdvanceDirection.Previous;

                GridRow focusedRow = FocusedRow;

                if (focusedRow != null) {
                    focusedRow.AdvanceFocus(direction);

                    if (direction == FocusAdvanceDirection.Previous) {
                        DropDownGridRow selectedRow = SelectedRow;

                        // Moving up onto the first visible row scrolls to the very top, which
                        // brings anything above it, such as its group heading, into view.
                        // Otherwise, when the selected row's top lies exactly on the scroll
                        // offset, the view moves up one pixel.
                        if (SelectedRow == PrimaryGrid.GetFirstVisibleRow()) {
                            VScrollOffset = 0;
                        }
                        else if (selectedRow != null) {
                            if (selectedRow.Bounds.Top == VScrollOffset) {
                                VScrollOffset -= 1;
                            }
                        }
                    }
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Next) {
                PageDown();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Prior) {
                PageUp();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Return) {
                OnConfirmed();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Right && e.Modifiers == (Keys.Shift | Keys.Control)) {
                ExpandAllGroups();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.Left && e.Modifiers == (Keys.Shift | Keys.Control)) {
                CollapseAllGroups();
                e.Handled = true;
                e.SuppressKeyPress = true;
            }

            else if (e.KeyCode == Keys.Home && e.Control) {
                VScrollOffset = 0;

                GridRow firstRow = PrimaryGrid.GetFirstVisibleRow();
                if (firstRow != null) {
                    FocusedElement = firstRow;
                    firstRow.Selected = true;
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.End && e.Control) {
                // GetLastViewableRow reads VScrollOffset back rather than using int.MaxValue, so
                // it probes whatever offset the grid actually kept.
                VScrollOffset = int.MaxValue;
                DropDownGridRow lastRow = GetLastViewableRow(VScrollOffset);

                if (lastRow != null) {
                    FocusedElement = lastRow;
                    lastRow.Selected = true;
                }

                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Wheel events outside the control are dropped, with one pixel of slack at the right and
        /// bottom edges. Events forwarded through DoMouseWheel pass this same check.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e) {
            if (e.X < 0 || e.X > Width + 1) {
                return;
            }

            if (e.Y < 0 || e.Y > Height + 1) {
                return;
            }

            base.OnMouseWheel(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            if (e.KeyChar == Convert.ToChar(Keys.Return)) {
                OnConfirmed();
                e.Handled = true;
            }
            else {
                base.OnKeyPress(e);
            }
        }

        /// <summary>
        /// The base grid sees only the keys that ProcessKeyDown left unhandled.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e) {
            ProcessKeyDown(this, e);

            if (!e.Handled) {
                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Probes downward from 18 pixels below the offset in 21-pixel steps while still inside the
        /// viewport. With offset 0 and height 100 it tests y = 18, 39, 60 and 81. Group headings
        /// are stepped over, and hitting empty space returns null at once.
        /// </summary>
        private DropDownGridRow GetFirstViewableRow(int scrollOffset) {
            int viewHeight = ScrollableViewportBounds.Height;

            Point pos = new Point(20, scrollOffset + 18);

            while (pos.Y < scrollOffset + viewHeight) {
                GridElement ele = GetElementAt(pos);

                if (ele == null) {
                    return null;
                }

                if (ele is DropDownGridRow row) {
                    return row;
                }

                pos.Y += 21;
            }

            return null;
        }

        /// <summary>
        /// Probes upward from 18 pixels above the viewport bottom while still below the offset.
        /// With offset 0 and height 100 it tests y = 82, 61, 40 and 19. Empty space does not stop
        /// this search, so a short list still yields its last row.
        /// </summary>
        private DropDownGridRow GetLastViewableRow(int scrollOffset) {
            Point pos = new Point(20, scrollOffset + ScrollableViewportBounds.Height - 18);

            while (pos.Y > scrollOffset) {
                if (GetElementAt(pos) is DropDownGridRow row) {
                    return row;
                }

                pos.Y -= 21;
            }

            return null;
        }

        private GridElement GetFirstViewableElement(int scrollOffset) {
            Point pos = new Point(20, scrollOffset + 18);

            return GetElementAt(pos);
        }

        private GridElement GetLastViewableElement(int scrollOffset) {
            Point pos = new Point(20, scrollOffset + ScrollableViewportBounds.Height - 18);

            return GetElementAt(pos);
        }

        /// <summary>
        /// Takes the element under initialY and, while it is a group heading, steps to the
        /// neighbouring element in the paging direction. It returns null on empty space or when no
        /// row follows.
        /// </summary>
        private DropDownGridRow GetNextRow(bool up, int initialY) {
            FocusAdvanceDirection direction = up ? FocusAdvanceDirection.Previous : FocusAdvanceDirection.Next;

            FocusableGridElement e = GetElementAt(new Point(20, initialY)) as FocusableGridElement;

            while (e is GridGroup) {
                e = e.GetNextElement(direction);
            }

            return e as DropDownGridRow;
        }

        /// <summary>
        /// The first press only selects the row at the leading edge of the view (the top for up,
        /// the bottom for down) when that row is not already selected. A later press moves the view
        /// so that row sits at the opposite edge, then picks the row now at the leading edge.
        /// </summary>
        private void GotoNextPage(bool up) {
            int scrollOffset = VScrollOffset;
            int viewHeight = ScrollableViewportBounds.Height;
            DropDownGridRow selectedRow = SelectedRow;

            DropDownGridRow focusedRow = up ? GetFirstViewableRow(VScrollOffset) : GetLastViewableRow(VScrollOffset);

            if (focusedRow != null) {
                if (focusedRow != selectedRow) {
                    focusedRow.Selected = true;
                    FocusedElement = focusedRow;
                    return;
                }

                // Example for down: a view height of 100 and a selected bottom row whose top is
                // 200 give an offset of 199. That row then sits at the top, and the new bottom row
                // is probed at 199 + 100 − 18 = 281. Max keeps an upward offset from going below
                // 0.
                scrollOffset = up ? System.Math.Max(0, focusedRow.Bounds.Bottom - viewHeight) : focusedRow.Bounds.Top - 1;
                DropDownGridRow elementToFocus = (up ? GetFirstViewableElement(scrollOffset) : GetLastViewableElement(scrollOffset)) as DropDownGridRow;

                if (elementToFocus != null) {
                    elementToFocus.Selected = true;
                    FocusedElement = elementToFocus;
                    VScrollOffset = scrollOffset;
                    return;
                }
            }

            // Used when no row was found: probe 2 pixels beyond the view and take the next row
            // past any headings. If the branch above ran, the probe uses the offset it computed.
            int prevY = up ? scrollOffset - 2 : scrollOffset + viewHeight + 2;

            DropDownGridRow nextRow = GetNextRow(up, prevY);

            if (nextRow != null) {
                nextRow.EnsureVisible();
                nextRow.Selected = true;
                FocusedElement = nextRow;
                return;
            }

            // If that also fails, scroll a whole view height and select the edge row of the new
            // view.
            VScrollOffset = up ? VScrollOffset - viewHeight : VScrollOffset + viewHeight;

            focusedRow = up ? GetFirstViewableRow(VScrollOffset) : GetLastViewableRow(VScrollOffset);

            if (focusedRow != null) {
                focusedRow.Selected = true;
                FocusedElement = focusedRow;
            }
        }
    }
}
