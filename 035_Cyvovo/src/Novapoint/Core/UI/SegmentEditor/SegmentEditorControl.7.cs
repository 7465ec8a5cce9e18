/*
 * Reorders, removes, edits and paints the rows of the segment grid, in which the first two grid
 * rows are headers and each data row carries a SegmentInfor in its Tag. Sorting, dragging and
 * removing rows all collect those SegmentInfor objects in grid order, rearrange or filter the
 * list, then rebuild the grid by setting RowCount to the header count and back up before calling
 * InitGridRow, usually followed by UpdateSelectedObjects. Edits to model objects, such as
 * resetting link lengths or pasting, run between the model's BeginUpdate and EndUpdate with
 * m_objModifiedByThisControl raised, so ObjModifiedByThisControl reports true only during those
 * edits. MakeRouteFromSegments turns the visible rows into link sections, and the painting
 * handlers add object state icons to data cells.
 */
using DevExpress.XtraGrid;
using Cyvovo.Novapoint.Core.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl : UserControl
    {
        /// <summary>
        /// Sorts data rows by the values in col; when cells of col are selected, only each
        /// continuous run of selected rows is sorted in place and everything else stays put,
        /// otherwise all data rows are sorted. Returns false only when there are no data rows,
        /// which leaves the caller's sort glyph unchanged.
        /// </summary>
        private bool Sort(DataGridViewColumn col, SortOrder direction)
        {
            // Rows 0 and 1 are header rows; data rows start at index 2.
            const int HeaderCount = 2;
            int dataCount = this.m_grid.RowCount - HeaderCount;
            if (dataCount <= 0) return false;

            List<SegmentInfor> infors = new List<SegmentInfor>(dataCount);
            List<KeyValuePair<SegmentInfor, ValueWithFeature>> datasForSort = new List<KeyValuePair<SegmentInfor, ValueWithFeature>>();

            ContinueRanges cellRanges = new ContinueRanges(HeaderCount);

            for (int rowIndex = HeaderCount; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                SegmentInfor si = (SegmentInfor)row.Tag;
                DataGridViewCell cell = row.Cells[col.Index];

                FeatureAttributeCellController controller = GetController(cell, false) as FeatureAttributeCellController;
                QuadriFeatureItem cFeature = controller != null ? controller.Feature : null;

                // Row visibility is stored on the SegmentInfor because rebuilding the grid creates
                // fresh rows; the loop after InitGridRow reads it back.
                si.Tag = row.Visible;
                datasForSort.Add(new KeyValuePair<SegmentInfor, ValueWithFeature>(si, new ValueWithFeature(cFeature, cell.Value)));
                // Keys of cellRanges are grid row indexes, which is why HeaderCount is subtracted
                // before indexing into datasForSort below.
                if (cell.Selected) cellRanges.Add(rowIndex, UtilFunc.IsMergedCell(cell));
            }
            cellRanges.Build();

            CompareSecmentInforWithValue.CompareMethod compareMethod = CompareSecmentInforWithValue.CompareMethod.Value;
            // The SLRS column compares by SLRS when the active model has a linear reference system
            // and by station otherwise; every other column compares plain values.
            if (col.Index == this.m_slrsColIndex)
            {
                if (SLRSManager.GetLinearReferenceSystem(Binder.Current?.ActiveModel) != null) compareMethod = CompareSecmentInforWithValue.CompareMethod.SLRS;
                else compareMethod = CompareSecmentInforWithValue.CompareMethod.Station;
            }

            CompareSecmentInforWithValue cp = new CompareSecmentInforWithValue(direction, compareMethod);

            if (cellRanges.NumRanges > 0)
            {
                foreach (var range in cellRanges.Ranges)
                {
                    // Each range is inclusive. Example: selected rows 5 to 7 give from 5 and
                    // rangeCount 3, so list items 3 to 5 are sorted.
                    int from = range.Key;
                    int rangeCount = range.Value - from + 1;
                    from -= HeaderCount;

                    datasForSort.Sort(from, rangeCount, cp);
                }
            }
            else
            {
                datasForSort.Sort(cp);
            }

            foreach (KeyValuePair<SegmentInfor, ValueWithFeature> kvp in datasForSort) infors.Add(kvp.Key);

            int saveFirstDispRowIndex = this.m_grid.FirstDisplayedScrollingRowIndex;
            int saveFirstDispColIndex = this.m_grid.FirstDisplayedScrollingColumnIndex;

            this.m_grid.SuspendLayout();

            // Dropping to just the header rows discards every old data row, so no stale cell state
            // survives the reorder.
            this.m_grid.RowCount = HeaderCount;
            this.m_grid.RowCount = HeaderCount + infors.Count;
            InitGridRow(infors);
            UpdateSelectedObjects(infors);

            for (int rowIndex = HeaderCount; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                SegmentInfor si = row.Tag as SegmentInfor;
                if (si != null && si.Tag is bool) row.Visible = (bool)si.Tag;
            }

            // Reselects the same grid rows in the sorted column so the selection stays on the
            // sorted block, with the selection handler muted meanwhile; the finally block unmutes
            // it even if a step throws.
            if (cellRanges.NumRanges > 0)
            {
                try
                {
                    this.m_disbaleSelectedEventHandler = true;
                    this.m_grid.ClearSelection();
                    foreach (var range in cellRanges.Ranges)
                    {
                        for (int rowIndex = range.Key; rowIndex <= range.Value; rowIndex++)
                        {
                            DataGridViewCell cell = m_grid[col.Index, rowIndex];
                            cell.Selected = true;
                        }
                    }

                    // Scroll position is put back only on this path, where a selection existed.
                    this.m_grid.FirstDisplayedCell = this.m_grid[saveFirstDispColIndex, saveFirstDispRowIndex];
                }
                finally
                {
                    m_disbaleSelectedEventHandler = false;
                }
            }
            this.m_grid.ResumeLayout();

            return true;
        }
        /// <summary>
        /// Sorts rows only within each group spanned by the merged cell in column 0, so groups keep
        /// their order and size. Example: a column 0 cell at row 2 spanning 3 rows sorts rows 2 to
        /// 4 among themselves and the next group starts at row 5; a cell that is not mergeable
        /// forms a group of one.
        /// </summary>
        private bool SortInsideLinkSeq(DataGridViewColumn col, SortOrder direction)
        {
            List<SegmentInfor> infors = new List<SegmentInfor>(this.m_grid.RowCount - 2);
            List<KeyValuePair<SegmentInfor, object>> datasForSort = new List<KeyValuePair<SegmentInfor, object>>();

            int rowIndex = 2;
            while (rowIndex < this.m_grid.RowCount)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                DataGridViewCell cell = row.Cells[0];

                IMergableCell mc = cell as IMergableCell;
                int rowSpan = 1;
                if (mc != null) rowSpan = (int)mc.RowSpan;

                datasForSort.Clear();
                for (int rowSpanIndex = 0; rowSpanIndex < rowSpan; rowSpanIndex++)
                {
                    row = this.m_grid.Rows[rowIndex + rowSpanIndex];
                    SegmentInfor si = (SegmentInfor)row.Tag;
                    DataGridViewCell sortCell = row.Cells[col.Index];
                    datasForSort.Add(new KeyValuePair<SegmentInfor, object>(si, sortCell.Value));
                }

                // Descending order swaps the comparer's arguments instead of negating its result.
                datasForSort.Sort((l, r) =>
                {
                    if (direction == SortOrder.Ascending)
                        return QuadriAttributeComparer.Default.CompareAttrValue(l.Value, r.Value);
                    else
                        return QuadriAttributeComparer.Default.CompareAttrValue(r.Value, l.Value);
                });

                foreach (KeyValuePair<SegmentInfor, object> kvp in datasForSort) infors.Add(kvp.Key);

                rowIndex = rowIndex + rowSpan;
            }

            this.m_grid.SuspendLayout();

            // Row visibility and selection are not carried over by this rebuild.
            this.m_grid.RowCount = 2;
            this.m_grid.RowCount = 2 + infors.Count;
            InitGridRow(infors);

            this.m_grid.ResumeLayout();

            return true;
        }
        /// <summary>
        /// Clicking the column that is already sorted ascending switches it to descending; any
        /// other click sorts ascending and clears the glyph on the previously sorted column.
        /// </summary>
        private void OnSortByColumn(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn newSortedColumn = this.m_grid.Columns[e.ColumnIndex];
            DataGridViewColumn oldSortedColumn = this.m_grid.SortedColumn;

            SortOrder sortOrder;

            if (oldSortedColumn != null)
            {
                if (oldSortedColumn == newSortedColumn && this.m_grid.SortOrder == SortOrder.Ascending)
                    sortOrder = SortOrder.Descending;
                else
                {
                    sortOrder = SortOrder.Ascending;
                    oldSortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            else
            {
                sortOrder = SortOrder.Ascending;
            }

            // The grid's SortedColumn and SortOrder change only if Sort reports that rows were
            // sorted.
            if (Sort(newSortedColumn, sortOrder))
            {
                newSortedColumn.HeaderCell.SortGlyphDirection = sortOrder;
                this.m_grid.SortedColumn = newSortedColumn;
                this.m_grid.SortOrder = sortOrder;
            }
        }
        public bool ObjModifiedByThisControl
        {
            get { return m_objModifiedByThisControl; }
        }
        /// <summary>
        /// Adds to rowIndexs every grid row covered by cell, with key and value both equal to the
        /// row index. A MergedCell is redirected to its owner cell, so the whole merged span is
        /// added from the owner's row. The early return checks only the cell's own row index.
        /// </summary>
        private void AddCellToHideList(DataGridViewCell cell, SortedList<int, int> rowIndexs)
        {
            int rowIndex = cell.RowIndex;

            if (rowIndexs.ContainsKey(rowIndex)) return;

            int rowSpan = 1;

            IMergableCell mc = cell as IMergableCell;

            if (mc == null && cell is MergedCell)
            {
                rowIndex = ((MergedCell)cell).OwnerCell.RowIndex;
                mc = ((MergedCell)cell).OwnerCell as IMergableCell;
            }

            if (mc != null) rowSpan = (int)mc.RowSpan;

            for (int i = 0; i < rowSpan; i++) rowIndexs.Add(rowIndex + i, rowIndex + i);
        }
        /// <summary>
        /// Takes rows out of the grid: selected whole rows if there are any, otherwise every row
        /// touched by a selected cell, including all cells of its CellController and the full span
        /// of merged cells. The grid is rebuilt from the remaining rows, and m_isLockMode is set on
        /// entry.
        /// </summary>
        private void OnHideRows(object sender, EventArgs e)
        {
            m_isLockMode = true;

            this.m_grid.SuspendLayout();

            const int HeaderCount = 2;
            int dataCount = this.m_grid.RowCount - HeaderCount;
            if (dataCount <= 0) return;

            List<SegmentInfor> infors = new List<SegmentInfor>(dataCount);
            List<KeyValuePair<SegmentInfor, object>> datasForSort = new List<KeyValuePair<SegmentInfor, object>>();

            for (int rowIndex = HeaderCount; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                SegmentInfor si = (SegmentInfor)row.Tag;
                DataGridViewCell cell = row.Cells[1];

                si.Tag = row.Visible;
                datasForSort.Add(new KeyValuePair<SegmentInfor, object>(si, cell.Value));
            }

            if (this.m_grid.SelectedRows.Count > 0)
            {
                SortedList<int, int> ids = new SortedList<int, int>();
                foreach (DataGridViewRow row in this.m_grid.SelectedRows)
                {
                    if (row.Index < HeaderCount) continue;
                    ids.Add(row.Index, row.Index);
                }

                // Indexes are removed from highest to lowest so earlier removals do not shift
                // positions still to be removed. Example: rows 3 and 5 remove list item 3 first,
                // then item 1.
                foreach (int i in ids.Keys.Reverse()) datasForSort.RemoveAt(i - HeaderCount);
            }
            else
            {
                SortedList<int, int> rowIndexs = new SortedList<int, int>();
                foreach (DataGridViewCell cell in this.m_grid.SelectedCells)
                {
                    CellController c = cell.Tag as CellController;

                    if (c != null)
                    {
                        for (int i = 0; i < c.CellCount; i++)
                        {
                            DataGridViewCell cell2 = c[i];
                            AddCellToHideList(cell2, rowIndexs);
                        }
                    }
                    else
                        AddCellToHideList(cell, rowIndexs);
                }

                // Rows below HeaderCount come from header cells and have no entry in datasForSort.
                foreach (int i in rowIndexs.Keys.Reverse()) if (i >= HeaderCount)
                {
                    datasForSort.RemoveAt(i - HeaderCount);
                }
            }

            foreach (KeyValuePair<SegmentInfor, object> kvp in datasForSort) infors.Add(kvp.Key);

            int saveFirstDispRowIndex = this.m_grid.FirstDisplayedScrollingRowIndex;
            int saveFirstDispColIndex = this.m_grid.FirstDisplayedScrollingColumnIndex;

            this.m_grid.SuspendLayout();

            this.m_grid.RowCount = HeaderCount;
            this.m_grid.RowCount = HeaderCount + infors.Count;
            InitGridRow(infors);
            UpdateSelectedObjects(infors);
            NeedUpdateStatus(UpdateUIFlag.UpdateStatus);

            this.m_grid.ResumeLayout();
        }
        /// <summary>
        /// Makes every data row currently in the grid visible; rows that OnHideRows took out of the
        /// grid are not part of it anymore.
        /// </summary>
        private void UnHideAllRows(object sender, EventArgs e)
        {
            this.m_grid.SuspendLayout();

            const int HeaderCount = 2;

            for (int rowIndex = HeaderCount; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                row.Visible = true;
            }

            this.m_grid.ResumeLayout();
        }

        /// <summary>
        /// True only with a mother feature and either a stored route or saved objects to return to.
        /// </summary>
        public bool CanGoBack()
        {
            return
                (m_saveObjs != null || m_route != null) && m_motherFeature != null
                ;
        }
        /// <summary>
        /// A stored route takes precedence; otherwise the saved objects are restored once and the
        /// saved reference is cleared, so CanGoBack then depends on m_route alone.
        /// </summary>
        public void GoBack()
        {
            if (m_motherFeature != null)
            {
                if (m_route != null) LoadFromRoute(Binder.Current?.ActiveModel, m_route, false);
                else if (m_saveObjs != null)
                {
                    this.NetElements = this.m_saveObjs;

                    this.m_saveObjs = null;
                }
            }
        }
        /// <summary>
        /// Reloads only when PointExtJumpToLinkPosition returns true.
        /// </summary>
        private void OnPointExtentJumpToStartOfLink(object sender, EventArgs e)
        {
            if (this.PointExtJumpToLinkPosition(true)) Reload(false);
        }
        private void OnPointExtentJumpToEndOfLink(object sender, EventArgs e)
        {
            if (this.PointExtJumpToLinkPosition(false)) Reload(false);
        }
        /// <summary>
        /// For each distinct reference link part behind selected link cells, sets its length from
        /// its geometry, sets measurement method 0 and the current date, then refreshes the date,
        /// method and length cells. Skips the action unless links are shown and elements are
        /// loaded.
        /// </summary>
        private void OnResetLinksLengthByGeometrysLength(object sender, EventArgs e)
        {
            if (!this.m_settings.IncludeLink || this.NetElements == null) return;

            HashSet<QuadriRefLinkPart> re = new HashSet<QuadriRefLinkPart>();
            List<DataGridViewCell> selectedCells = this.m_grid.SelectedCellsWithoutMergedOne;

            QuadriModel model = this.NetElements.Model;
            model.BeginUpdate();
            m_objModifiedByThisControl = true;
            try
            {
                foreach (DataGridViewCell cell in selectedCells)
                {
                    // Only link columns from 2 up to m_maxLinkCol in data rows are considered.
                    if (cell.ColumnIndex <= 1 || cell.ColumnIndex > m_maxLinkCol) continue;
                    if (cell.RowIndex < 2) continue;

                    SegmentInfor si = cell.OwningRow.Tag as SegmentInfor;

                    if (si.RefLinkPart == null) continue;
                    if (re.Contains(si.RefLinkPart)) continue;

                    // Conflicted parts are skipped; parts with any server state other than None or
                    // Added must have been opened for edit, keyed by net element id and part
                    // number, or they are skipped with an info message.
                    if (si.RefLinkPart.ServerState == QuadriItemServerState.Conflicted)
                    {
                        continue;
                    }
                    else if ((si.RefLinkPart.ServerState != QuadriItemServerState.None && si.RefLinkPart.ServerState != QuadriItemServerState.Added))
                    {
                        if (!m_linkOpenForEdit.Contains(new Tuple<int, int>(si.RefLink.NetElementId, si.RefLinkPart.RefLinkPartNumber)))
                        {
                            UserLog.Info(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.NeedCorrectVersionLinkToEdit);
                            continue;
                        }
                    }

                    // A part is recorded only after it passes the checks, so several selected
                    // cells of one part update it once.
                    re.Add(si.RefLinkPart);

                    QuadriSpatialAttributeSet spas = si.RefLinkPart.SpatialAttributes;
                    // Only parts with exactly one spatial attribute are updated; the length comes
                    // from the first curve.
                    if (spas.Count == 1)
                    {
                        QuadriCurve3DAttribute ssa0 = spas.GetAttributeAt(0) as QuadriCurve3DAttribute;
                        QuadriCurve cur = ssa0.Curves.GetCurveAt(0);
                        double length = cur.Length;
                        // A non-positive curve length falls back to the 3D length of all curves,
                        // and to the 2D length when the 3D length is null.
                        if (length <= 0) length = ssa0.Curves.Get3DLength() ?? ssa0.Curves.Get2DLength();

                        si.RefLinkPart.Length = length;
                        si.RefLinkPart.MeasurementMethod = 0;
                        si.RefLinkPart.DateOfMeasurement = NetworkToolIntegrator.Ins.CurrentDate.Value;

                        if (m_linkMeasureDateColIndex >= 0)
                        {
                            DataGridViewCell dcell = cell.OwningRow.Cells[m_linkMeasureDateColIndex];
                            // For a MergedCell the date is written to its OwnerCell.
                            if (dcell is MergedCell == false)
                                dcell.Value = si.RefLinkPart.DateOfMeasurement;
                            else
                            {
                                MergedCell mc = dcell as MergedCell;
                                mc.OwnerCell.Value = si.RefLinkPart.DateOfMeasurement;
                            }
                        }

                        if (m_linkMeasureMethodColIndex >= 0)
                        {
                            DataGridViewCell mcell = cell.OwningRow.Cells[m_linkMeasureMethodColIndex];
                            // When the method cell has no LinkMeasurementCellController, the
                            // controller of its merged owner cell is used instead.
                            LinkMeasurementCellController mcl = GetController(mcell, false) as LinkMeasurementCellController;
                            if (mcl != null)
                                mcl.InitCell(mcell);
                            else
                            {
                                MergedCell mc = mcell as MergedCell;
                                LinkMeasurementCellController mcl2 = GetController(mc.OwnerCell, false) as LinkMeasurementCellController;
                                if (mcl2 != null) mcl2.InitCell(mc.OwnerCell);
                            }
                        }
                    }
                }

                // Second pass, after all parts are updated: the length column of selected rows
                // shows the recomputed segment length.
                foreach (DataGridViewCell cell in selectedCells)
                {
                    if (cell.RowIndex < 2) continue;
                    if (cell.ColumnIndex == m_linkLColIndex)
                    {
                        SegmentInfor si = cell.OwningRow.Tag as SegmentInfor;
                        cell.Value = si.GetLength(this.m_settings.IncludeLink);
                    }
                }
            }
            finally
            {
                // Runs even when an update throws, so the model's update is closed and the flag
                // always drops back to false.
                model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
        }
        /// <summary>
        /// Moves the dragged row so that it lands in front of the row it was dropped on, then
        /// rebuilds the grid and restores the first displayed row. Does nothing when source and
        /// target are the same or there is at most one data row.
        /// </summary>
        private void OnRowDragged(int rowIndexFromMouseDown, int rowIndexOfItemUnderMouseToDrop, DataGridViewRow rowToMove)
        {
            if (rowIndexFromMouseDown == rowIndexOfItemUnderMouseToDrop) return;

            const int HeaderCount = 2;

            int dataCount = this.m_grid.RowCount - HeaderCount;
            if (dataCount <= 1) return;

            List<SegmentInfor> infors = new List<SegmentInfor>(this.m_grid.RowCount - 2);

            SegmentInfor mofeDrag = null;

            for (int rowIndex = HeaderCount; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                SegmentInfor si = (SegmentInfor)row.Tag;

                if (rowIndex == rowIndexFromMouseDown)
                    mofeDrag = si;
                else
                    infors.Add(si);
            }

            if (mofeDrag != null)
            {
                // Removing the dragged row shifts later rows up by one, hence the extra -1 when
                // dropping below it. Example: data rows 2 to 7 as A to F; dragging B at row 3 onto
                // row 6 inserts at index 3, giving A, C, D, B, E, F.
                if (rowIndexOfItemUnderMouseToDrop < rowIndexFromMouseDown)
                    infors.Insert(rowIndexOfItemUnderMouseToDrop - HeaderCount, mofeDrag);
                else
                    infors.Insert(rowIndexOfItemUnderMouseToDrop - HeaderCount - 1, mofeDrag);

                int saveFirstDispRowIndex = this.m_grid.FirstDisplayedScrollingRowIndex;

                this.m_grid.SuspendLayout();

                this.m_grid.RowCount = HeaderCount;
                this.m_grid.RowCount = HeaderCount + infors.Count;
                InitGridRow(infors);

                this.m_grid.FirstDisplayedScrollingRowIndex = saveFirstDispRowIndex;

                this.m_grid.ResumeLayout();
            }
        }
        /// <summary>
        /// True when at least one selected cell is in a data row and a zoomer is available.
        /// </summary>
        private bool CanGoToLocation()
        {
            bool datasSelected = false;

            foreach (DataGridViewCell cell in this.m_grid.SelectedCells)
            {
                if (cell.RowIndex < 2) continue;

                datasSelected = true;
                break;
            }

            return datasSelected && UtilFunc.GetActiveOrFirstOpenZoomer() != null;
        }
        /// <summary>
        /// Zooms the active or first open zoomer to the combined bounding box of the objects behind
        /// the selected data cells; each object is counted once.
        /// </summary>
        private void OnGotoLocation(object sender, EventArgs e)
        {
            BoundingBox3D box = null;
            HashSet<QuadriBaseObjectItem> obs = new HashSet<QuadriBaseObjectItem>();

            foreach (DataGridViewCell cell in this.m_grid.SelectedCells)
            {
                if (cell.RowIndex < 2) continue;

                DataGridViewCell ncell = cell;

                MergedCell mc = cell as MergedCell;

                if (mc != null) ncell = mc.OwnerCell;

                QuadriBaseObjectItem ii = null;

                // Columns past m_maxLinkCol hold features; link columns map to the reference link
                // for the sequence column or for rows without a link part, and to the link part
                // otherwise.
                if (ncell.ColumnIndex > m_maxLinkCol)
                {
                    FeatureCellController controller = GetController(cell, false) as FeatureCellController;
                    if (controller != null) ii = controller.Feature;
                }
                else
                {
                    SegmentInfor si = (SegmentInfor)ncell.OwningRow.Tag;

                    if (cell.ColumnIndex == m_linkSeqColIndex || si.RefLinkPart == null)
                        ii = si.RefLink;
                    else
                        ii = si.RefLinkPart;
                }

                if (ii != null && !obs.Contains(ii))
                {
                    UtilFunc.Expand(ref box, ii.BoundingBox);
                    obs.Add(ii);
                }
            }

            // Zooms only if the expanded box is non-null.
            if (box != null)
            {
                IZoom z = UtilFunc.GetActiveOrFirstOpenZoomer();
                if (z != null) z.ZoomToExtent(box);
            }

        }
        /// <summary>
        /// While SLRS display is off and links are included, a data cell outside column 0 in a row
        /// without a reference link part is deselected as soon as it gets selected, along with its
        /// row. The deselection raises this event again, which then returns at the Selected check.
        /// </summary>
        private void OnCellStateChanged(object sender, DataGridViewCellStateChangedEventArgs e)
        {
            if (e.Cell != null && e.Cell.RowIndex >= 2 && e.Cell.ColumnIndex != 0 && e.StateChanged == DataGridViewElementStates.Selected)
            {
                DataGridViewRow row = e.Cell.OwningRow;
                SegmentInfor si = row.Tag as SegmentInfor;
                if (si == null) return;
                if (!e.Cell.Selected) return;
                if (LinkSeqSettingManager.Instance.ShowSLRS) return;
                if (si.RefLinkPart == null && Settings.IncludeLink)
                {
                    e.Cell.Selected = false;
                    row.Selected = false;
                }
            }
        }
        /// <summary>
        /// Returns the state icon for the reference link in the sequence column, for the link part
        /// in the link column, or for the feature in feature columns when row 0 of that column is
        /// not a MergedCell; null otherwise and for header rows.
        /// </summary>
        private System.Drawing.Image GetObjectStateIcon(DataGridViewCell cell)
        {
            if (cell.RowIndex < 2) return null;

            SegmentInfor si = (SegmentInfor)cell.OwningRow.Tag;
            int col = cell.ColumnIndex;

            if (col == m_linkSeqColIndex)
                return ObjectStateManager.Ins.GetImage(si.RefLink);
            else if (col == m_linkColIndex)
                return ObjectStateManager.Ins.GetImage(si.RefLinkPart);
            else if (col > m_maxLinkCol)
            {
                FeatureCellController f = cell.Tag as FeatureCellController;
                if (f != null && f.Feature != null)
                {
                    DataGridViewCell hcell = this.m_grid[col, 0];
                    if (hcell is MergedCell == false)
                        return ObjectStateManager.Ins.GetImage(f.Feature);
                }
            }
            return null;
        }
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            DataGridViewCell dgcell;

            // Header rows, and every cell when icons are off, use default painting.
            if (!m_showObjectStateIcon || e.RowIndex < 2)
            {
                e.Handled = false;
                return;
            }
            //paint normal rule
            e.Paint(e.CellBounds, DataGridViewPaintParts.Background |
                                  DataGridViewPaintParts.Border |
                                  DataGridViewPaintParts.ContentBackground |
                                  DataGridViewPaintParts.ContentForeground |
                                  DataGridViewPaintParts.Focus |
                                  DataGridViewPaintParts.SelectionBackground);
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridViewRow row = m_grid.Rows[e.RowIndex];
                dgcell = m_grid[e.ColumnIndex, e.RowIndex];
                int col = e.ColumnIndex;

                System.Drawing.Image objStateIcon = GetObjectStateIcon(dgcell);
                if (objStateIcon != null)
                {
                    // Left padding the width of the icon keeps the cell text clear of it.
                    dgcell.Style.Padding = new Padding(objStateIcon.Width, 0, 0, 0);
                    if (dgcell is MergedCell == false)
                    {
                        IMergableCell mcell = dgcell as IMergableCell;
                        if (mcell != null)
                        {
                            // Mergeable cells draw the icon themselves through their Image
                            // property.
                            mcell.Image = objStateIcon;
                        }
                        else
                        {
                            Rectangle rear = dgcell.ErrorIconBounds;//default
                            rear.Height = objStateIcon.Height;
                            rear.Width = objStateIcon.Width;
                            // ErrorIconBounds is relative to the cell, so the cell's position is
                            // added to place the icon in grid coordinates, resized to the icon.
                            rear.X = rear.X + e.CellBounds.X;
                            rear.Y = rear.Y + e.CellBounds.Y;
                            e.Graphics.DrawImage(objStateIcon, rear);
                        }
                    }
                }
                // Marks the cell as fully painted so the grid does not paint it again over the
                // icon.
                e.Handled = true;
            }

        }

        /// <summary>
        /// Clears the loaded elements through the NetElements setter and refreshes the status.
        /// </summary>
        private void OnRemoveAll(object sender, EventArgs e)
        {
            NetElements = null;
            NeedUpdateStatus(UpdateUIFlag.UpdateStatus);

            this.m_grid.ResumeLayout();
        }
        /// <summary>
        /// Pastes with true as the argument, then reloads, inside the active model's update when
        /// one exists.
        /// </summary>
        private void OnPasteMerge(object sender, EventArgs e)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            try
            {
                if (model != null) model.BeginUpdate();
                m_objModifiedByThisControl = true;
                PasteFeatureLocationalAttributes(true);
                Reload(false);
            }
            finally
            {
                if (model != null) model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
        }
        /// <summary>
        /// Same as OnPasteMerge but passes false to PasteFeatureLocationalAttributes.
        /// </summary>
        private void OnPasteOverride(object sender, EventArgs e)
        {
            QuadriModel model = Binder.Current?.ActiveModel;
            try
            {
                if (model != null) model.BeginUpdate();
                m_objModifiedByThisControl = true;
                PasteFeatureLocationalAttributes(false);
                Reload(false);
            }
            finally
            {
                if (model != null) model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
        }
        /// <summary>
        /// Removes every row covered by a selected cell, expanding merged cells to their owner's
        /// full span, and rebuilds the grid from the rest. Example: 10 data rows with 3 covered
        /// leave nRows 7; when none are left the grid is cut to the header rows and the method
        /// returns without the selection or status update.
        /// </summary>
        public void RemoveSelectedLinkLinkSeqs()
        {
            HashSet<int> rowIndexs = new HashSet<int>(); ;

            foreach (DataGridViewCell cell in this.m_grid.SelectedCells)
            {
                uint rowSpan = 1;
                int rowIndex = cell.RowIndex;
                MergedCell mc = cell as MergedCell;
                if (mc != null)
                {
                    rowSpan = ((IMergableCell)mc.OwnerCell).RowSpan;
                    rowIndex = mc.OwnerCell.RowIndex;
                }
                else
                {
                    IMergableCell mc2 = cell as IMergableCell;
                    if (mc2 != null) rowSpan = mc2.RowSpan;
                }

                for (uint i = 0; i < rowSpan; i++) rowIndexs.Add(rowIndex + (int)i);
            }

            if (rowIndexs.Count == 0) return;

            int nRows = this.m_grid.RowCount - 2 - rowIndexs.Count;

            if (nRows <= 0)
            {
                this.m_grid.RowCount = 2;
                return;
            }

            List<SegmentInfor> infors2 = new List<SegmentInfor>(nRows);

            for (int rowIndex = 2; rowIndex < this.m_grid.RowCount; rowIndex++)
            {
                DataGridViewRow row = this.m_grid.Rows[rowIndex];
                if (!rowIndexs.Contains(rowIndex))
                {
                    SegmentInfor si = row.Tag as SegmentInfor;
                    infors2.Add(si);
                }
            }

            int saveFirstDispRowIndex = this.m_grid.FirstDisplayedScrollingRowIndex;
            int saveFirstDispColIndex = this.m_grid.FirstDisplayedScrollingColumnIndex;

            this.m_grid.SuspendLayout();

            this.m_grid.RowCount = 2;
            this.m_grid.RowCount = 2 + infors2.Count;
            InitGridRow(infors2);
            UpdateSelectedObjects(infors2);
            NeedUpdateStatus(UpdateUIFlag.UpdateStatus);

            this.m_grid.ResumeLayout();
        }
        /// <summary>
        /// Builds a route from the visible data rows in grid order and returns null when there are
        /// no data rows. Consecutive visible rows on the same net element that touch are merged
        /// into one section, otherwise a new section starts. Example: rows on one element with 0 to
        /// 10 then 10 to 25 give one section 0 to 25.
        /// </summary>
        public CreateRouteOnNetworkInteractionResult MakeRouteFromSegments()
        {
            if (this.m_grid.RowCount <= 2) return null;

            List<QuadriLocationRefLinkSection> sections = new List<QuadriLocationRefLinkSection>();

            QuadriLocationRefLinkSection lastSection = null;

            SegmentInfor lastSegmentInfor = null;
            for (int i = 2; i < this.m_grid.RowCount; i++)
            {
                if (!this.m_grid.Rows[i].Visible) continue;
                SegmentInfor si = (SegmentInfor)this.m_grid.Rows[i].Tag;

                // lastSegmentInfor is always set together with lastSection, and hidden rows do not
                // break a run because they never replace it.
                if (lastSection != null && lastSection.NetElementId == si.RefLink.NetElementId && (lastSegmentInfor.RelTo == si.RelFrom || lastSegmentInfor.RelFrom == si.RelTo))
                {
                    if (lastSection.EndPosition == si.RelFrom)
                        lastSection.EndPosition = si.RelTo;
                    else
                    {
                        // Handles a row that precedes the previous one. Example: 10 to 25 then 0
                        // to 10 give start 25 and end 0, which the swap below turns into 0 to 25
                        // Negative.
                        if (lastSection.StartPosition == si.RelTo) lastSection.StartPosition = lastSection.EndPosition;
                        lastSection.EndPosition = si.RelFrom;
                    }
                }
                else
                {
                    QuadriLocationRefLinkSection refLinkSection = new QuadriLocationRefLinkSection
                    {
                        NetElementId = si.RefLink.NetElementId,
                        StartPosition = si.RelFrom,
                        EndPosition = si.RelTo,
                        Direction = QuadriDirection.Positive,
                    };
                    sections.Add(refLinkSection);
                    lastSection = refLinkSection;
                }

                lastSegmentInfor = si;
            }

            // Sections running from a higher to a lower position are swapped and marked Negative,
            // so every section ends with start not above end.
            foreach (QuadriLocationRefLinkSection s in sections)
            {
                if (s.StartPosition > s.EndPosition)
                {
                    double t = s.StartPosition;
                    s.StartPosition = s.EndPosition;
                    s.EndPosition = t;
                    s.Direction = QuadriDirection.Negative;
                }
            }

            return CreateRouteOnNetworkInteractionResult.CreateSectionSet(sections);
        }
        public Control EditingControl
        {
            get { return this.m_grid.EditingControl; }
        }
        /// <summary>
        /// Clears the features and links opened for edit, gives the project empty correction ID
        /// lists when objects are loaded, then cancels any edit in progress and sets up the cells
        /// again; after this the link length reset treats earlier opened parts as not open.
        /// </summary>
        public void ActiveToolChanged()
        {
            this.m_featureOpenForEdit.Clear();
            this.m_linkOpenForEdit.Clear();

            if (m_objects != null)
            {
                QuadriProjectBase proj = m_objects.Project;
                proj.FeatureIDsOpenForCorrection = new List<int>();
                proj.RefLinkPartIDsOpenForCorrection = new List<Tuple<int, int>>();
            }

            this.CancelEdit();
            FinalSetupCell();
        }
    }
}
