/*
 * Reads segments back out of the segment grid, rebuilds the grid when display options change, and
 * splits a segment row at a station the user picks. Grid rows 0 and 1 are header rows, so every
 * loop starts at index 2 and RowCount - 2 is the segment count; each data row holds its
 * SegmentInfor in Row.Tag. A rebuild snapshots the segments, sets RowCount to 2 to drop the data
 * rows, grows it again, then calls InitGridRow and UpdateSelectedObjects so m_objects and m_route
 * match the rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls;
using Cyvovo.Beldalio.Core.UI.Grid;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl : UserControl
    {
        /// <summary>
        /// Converts every data row into a NetElementSegment, keeping grid order; returns null when
        /// there are no data rows or when any step throws.
        /// </summary>
        public List<NetElementSegment> GetNetElementSegments()
        {
            try
            {
                List<NetElementSegment> featureSegments = new List<NetElementSegment>();
                // Subtracts the two header rows, so a grid holding only headers gives 0 and
                // returns null rather than an empty list.
                int rowCount = m_grid.RowCount - 2;
                if (rowCount <= 0) return null;
                List<SegmentInfor> segments = new List<SegmentInfor>(rowCount);
                List<KeyValuePair<SegmentInfor, object>> segAttrs = new List<KeyValuePair<SegmentInfor, object>>();
                for (int i = 2; i < m_grid.RowCount; i++)
                {
                    DataGridViewRow row = m_grid.Rows[i];
                    // Each row's visibility is written into the segment's Tag as a side effect of
                    // reading it.
                    SegmentInfor seg = row.Tag as SegmentInfor;
                    DataGridViewCell cell = row.Cells[1];
                    seg.Tag = row.Visible;
                    segAttrs.Add(new KeyValuePair<SegmentInfor, object>(seg, cell.Value));
                }

                foreach (KeyValuePair<SegmentInfor, object> kv in segAttrs)
                {
                    SegmentInfor seg = kv.Key;
                    // The cast requires RefLink to be a QuadriNetElementItem; any other type
                    // throws, and the catch below turns that into a null result.
                    NetElementSegment featureSeg = new NetElementSegment(((QuadriNetElementItem)seg.RefLink).NetElementId, seg.RelFrom, seg.RelTo, seg.RefLinkPart);
                    featureSegments.Add(featureSeg);
                }
                return featureSegments;
            }
            catch
            {
                // Callers see null both for an empty grid and for a failure, so they cannot tell
                // the two apart.
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the selected-object set from the segments' links and then recomputes m_route
        /// from the current segments.
        /// </summary>
        private void UpdateSelectedObjects(List<SegmentInfor> segments)
        {
            // Stays null when no segment has a RefLink; otherwise the set is created from the
            // first link's project and filled with every non-null link.
            m_objects = null;
            foreach (SegmentInfor seg in segments)
            {
                if (seg.RefLink != null)
                {
                    if (m_objects == null) m_objects = seg.RefLink.Project.GetEmptyNetElementSet();
                    m_objects.AddItem(seg.RefLink);
                }
            }
            // Runs after m_objects is refilled, so the route is built from the updated state.
            m_route = MakeRouteFromSegments();
        }

        /// <summary>
        /// Changing this value rebuilds every grid row so that cell merging is recomputed, while
        /// keeping row visibility and scroll position.
        /// </summary>
        public bool DoesNotMergeCellOverLinkSeq
        {
            get { return m_doesNotMergeCellOverLinkSeq; }
            set
            {
                // Setting the same value again does nothing, so no rebuild happens.
                if (m_doesNotMergeCellOverLinkSeq != value)
                {
                    m_doesNotMergeCellOverLinkSeq = value;
                    int rowCount = m_grid.RowCount - 2;
                    if (rowCount <= 0) return;
                    List<SegmentInfor> segments = new List<SegmentInfor>(rowCount);

                    for (int i = 2; i < m_grid.RowCount; i++)
                    {
                        DataGridViewRow row = m_grid.Rows[i];
                        SegmentInfor seg = row.Tag as SegmentInfor;
                        // Visibility is parked in the segment's Tag because the rows are about to
                        // be recreated; it is restored in the loop after InitGridRow.
                        seg.Tag = row.Visible;
                        segments.Add(seg);
                    }
                    // The scroll position is captured before the rows are cleared, since clearing
                    // resets it.
                    int rowindex = m_grid.FirstDisplayedScrollingRowIndex;
                    int colIndex = m_grid.FirstDisplayedScrollingColumnIndex;



                    m_grid.SuspendLayout();
                    // Dropping to the two header rows first discards the old data rows, so growing
                    // the count again creates fresh rows for InitGridRow to fill.
                    m_grid.RowCount = 2;
                    m_grid.RowCount = 2 + segments.Count;
                    InitGridRow(segments);
                    UpdateSelectedObjects(segments);

                    for (int i = 2; i < m_grid.RowCount; i++)
                    {
                        DataGridViewRow row = m_grid.Rows[i];
                        SegmentInfor seg = row.Tag as SegmentInfor;
                        // Only a bool Tag is restored; segments whose Tag holds anything else keep
                        // the visibility InitGridRow gave them.
                        if (seg != null && seg.Tag is bool) row.Visible = (bool)seg.Tag;
                    }
                    m_grid.FirstDisplayedCell = m_grid[colIndex, rowindex];


                }
            }
        }

        /// <summary>
        /// Turning the option off removes images from the link-sequence column, the link column
        /// when present, and each attribute column after m_maxLinkCol; turning it on only repaints.
        /// </summary>
        public bool ShowObjectStateIcon
        {
            get { return m_showObjectStateIcon; }
            set
            {
                if (m_showObjectStateIcon != value)
                {
                    m_showObjectStateIcon = value;
                    if (m_showObjectStateIcon == false)
                    {
                        m_grid.SuspendLayout();
                        for (int i = 2; i < m_grid.RowCount; i++)
                        {
                            DataGridViewRow row = m_grid.Rows[i];
                            IMergableCell cell = row.Cells[m_linkSeqColIndex] as IMergableCell;
                            if (cell != null) cell.Image = null;

                            // A negative m_linkColIndex means there is no link column, so that
                            // cell is skipped.
                            if (m_linkColIndex >= 0)
                            {
                                cell = row.Cells[m_linkColIndex] as IMergableCell;
                                if (cell != null) cell.Image = null;
                            }

                            for (int j = m_maxLinkCol + 1; j < m_grid.ColumnCount; j++)
                            {
                                // Columns whose header cell in row 0 is a MergedCell are left
                                // alone; their images are not cleared.
                                if ((m_grid[j, 0] as MergedCell) == null)
                                {
                                    cell = row.Cells[j] as IMergableCell;
                                    if (cell != null) cell.Image = null;
                                }
                            }
                        }
                        m_grid.ResumeLayout();
                    }
                    // Repaints on every change, so turning the option on refreshes the icons too.
                    m_grid.Invalidate();

                }

            }
        }

        /// <summary>
        /// Records rowIndex as a row that must not merge with its neighbour, given that a row has
        /// just been inserted at that index.
        /// </summary>
        public void AddDoesnotSplitRow(int rowIndex)
        {
            if (m_doesnotMergeRowIndexs.Count == 0) m_doesnotMergeRowIndexs.Add(rowIndex);
            else
            {
                HashSet<int> oldData = new HashSet<int>(m_doesnotMergeRowIndexs);
                foreach (int old in oldData)
                {
                    // An index at or after the insertion point is added again one higher; for
                    // example, with an entry 7 and rowIndex 5, the value 8 is added.
                    if (old >= rowIndex)
                        m_doesnotMergeRowIndexs.Add(old + 1);
                    else
                        m_doesnotMergeRowIndexs.Add(old);
                }
                m_doesnotMergeRowIndexs.Add(rowIndex);
            }

        }

        /// <summary>
        /// Splits the segment that contains relPos on linkSeq and returns false when no data row
        /// holds that position. With createNewFeature the grid is reloaded; otherwise the new
        /// segment is added as a separate, non-merging row.
        /// </summary>
        public bool DivideRowByStationNumber(QuadriRefLink linkSeq, double relPos, bool createNewFeature)
        {
            // The current row is used first if its segment contains the position; otherwise the
            // data rows are scanned and the first match is taken.
            DataGridViewRow row = m_grid.CurrentRow;
            if (row != null)
            {
                SegmentInfor segment = row.Tag as SegmentInfor;
                if (segment == null || !segment.IsInside(linkSeq, relPos))
                    row = null;
            }
            if (row == null)
            {
                for (int i = 2; i < m_grid.RowCount; i++)
                {
                    DataGridViewRow r = m_grid.Rows[i];
                    SegmentInfor segment = r.Tag as SegmentInfor;
                    if (segment.IsInside(linkSeq, relPos))
                    {
                        row = r;
                        break;
                    }
                }
            }
            if (row == null) return false;
            int rowindex = m_grid.FirstDisplayedScrollingRowIndex;
            int colIndex = m_grid.FirstDisplayedScrollingColumnIndex;
            QuadriModel model = null;
            try
            {
                // The flag is set during the edit and is always cleared in the finally block, even
                // if the split throws.
                m_objModifiedByThisControl = true;
                int index = row.Index;
                int rowCount = m_grid.RowCount - 2;
                List<SegmentInfor> segments = new List<SegmentInfor>(rowCount);
                for (int i = 2; i < m_grid.RowCount; i++)
                {
                    DataGridViewRow r = m_grid.Rows[i];
                    SegmentInfor seg = r.Tag as SegmentInfor;
                    segments.Add(seg);
                    // The copy stops at the split row and appends the new segment right after it,
                    // so the new segment sits at index + 1.
                    if (i == index)
                    {
                        model = seg.RefLink.Model;
                        // Model updates are grouped from before the split until the finally block,
                        // which ends them only if a model was reached.
                        model.BeginUpdate();
                        SegmentInfor newSeg = seg.Split(relPos, createNewFeature);
                        segments.Add(newSeg);
                        break;
                    }
                }
                if (createNewFeature)
                {
                    Reload(false);
                    m_grid.Rows[index + 1].Selected = true;
                    m_grid.FirstDisplayedScrollingRowIndex = index + 1;
                }
                else
                {
                    // The row at index + 1 is the new half, recorded so that cell merging does not
                    // join it back to the original row.
                    AddDoesnotSplitRow(index + 1);
                    m_grid.SuspendLayout();
                    m_grid.RowCount = 2;
                    m_grid.RowCount = 2 + segments.Count;
                    InitGridRow(segments);
                    UpdateSelectedObjects(segments);
                    m_grid.ClearSelection();
                    // Restores the earlier scroll row only when it was past the header rows and
                    // still exists after the rebuild; the column is restored when it is above 0.
                    if (2 < rowindex && rowindex < m_grid.RowCount) m_grid.FirstDisplayedScrollingRowIndex = rowindex;
                    if (0 < colIndex && colIndex < m_grid.ColumnCount) m_grid.FirstDisplayedScrollingColumnIndex = colIndex;
                    m_grid.Rows[index + 1].Selected = true;
                    m_grid.FirstDisplayedScrollingRowIndex = index + 1;
                    m_grid.ResumeLayout();
                }
            }
            finally
            {
                if (model != null) model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
            return true;
        }
        /// <summary>
        /// Asks the user for a station inside the current segment and splits the segment there as a
        /// new feature.
        /// </summary>
        private void OnSplitRow(object sender, EventArgs e)
        {
            DataGridViewRow row = m_grid.CurrentRow;
            // Header rows, rows without a segment and segments without a link are ignored.
            if (row == null || row.Index < 2) return;
            SegmentInfor segment = row.Tag as SegmentInfor;
            if (segment == null || segment.RefLink == null) return;

            double beginStation = 0;
            double endStation = 0;
            QuadriAlignment alignment = QuadriAlignment.Create(segment.RefLink);
            double length = segment.RefLink.Length;
            if (alignment == null)
            {
                // Without an alignment, stations are relative positions times the link length; for
                // example RelFrom 0.25 and RelTo 0.75 on a 200-long link give a range of 50 to
                // 150.
                beginStation = segment.RelFrom * length;
                endStation = segment.RelTo * length;
            }
            else
            {
                beginStation = alignment.ComputeStation(segment.RelFrom);
                endStation = alignment.ComputeStation(segment.RelTo);
            }
            EnterSplitStationValueForm form = new EnterSplitStationValueForm(beginStation, endStation);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Converts the entered station back to a relative position with the same rule, so
                // on that link a station of 100 becomes 100 / 200 = 0.5.
                double relPos = (alignment != null) ? alignment.ComputePosition(form.SplitStationNumer) : (form.SplitStationNumer / length);

                DivideRowByStationNumber(segment.RefLink, relPos, true);
            }
        }
        /// <summary>
        /// Disposes the designer components container before base disposal; it is null if
        /// InitializeComponent never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SegmentEditorControl));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.m_grid = new Cyvovo.Novapoint.Core.UI.Grid.DataGridViewEx();
            this.m_mnuGridContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mniGoToLocation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mnuCopyLocationalAttr = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.mergeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overrideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mntPointExtent = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpToStartOfLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jumpToEndOfLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniRemoveAllFeaturesLocationalAttrs = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniRemoveSelectedLocationalAttrs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mergeSelectedFeaturesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linksLengthSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniResetLinksLengthByItsGeometrysLeng = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniturnLocationalDirection = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mniSplitRow = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeNotSelectedRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unhideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolBar = new System.Windows.Forms.ToolStrip();
            this.m_btnToolAutoNumber = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_btnApply = new System.Windows.Forms.ToolStripButton();
            this.m_mnuCellDrag = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mniAddOneFeaturePerLinkSequence = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniAddOneFeaturePerLink = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mniMakeOnlyOneFeatureForAllRows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mniCopyValue = new System.Windows.Forms.ToolStripMenuItem();
            this.overrideExitingsValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ingnoreCellWithValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            this.m_mnuGridContext.SuspendLayout();
            this.m_toolBar.SuspendLayout();
            this.m_mnuCellDrag.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.m_grid);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.m_toolBar);
            // 
            // m_grid
            // 
            this.m_grid.AllowDrop = true;
            this.m_grid.AllowUserToAddRows = false;
            this.m_grid.AllowUserToDeleteRows = false;
            this.m_grid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.m_grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_grid.ContextMenuStrip = this.m_mnuGridContext;
            resources.ApplyResources(this.m_grid, "m_grid");
            this.m_grid.Name = "m_grid";
            this.m_grid.SortedColumn = null;
            this.m_grid.SortOrder = System.Windows.Forms.SortOrder.None;
            this.m_grid.RowDragged += new Cyvovo.Novapoint.Core.UI.Grid.RowDraggedEventHandler(this.OnRowDragged);
            this.m_grid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.OnCellBeginEdit);
            this.m_grid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellClick);
            this.m_grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellContentClick);
            this.m_grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellDblClick);
            this.m_grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnCellEndEdit);
            this.m_grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnCellFormatting);
            this.m_grid.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnCellMouseUp);
            this.m_grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnCellPainting);
            this.m_grid.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.OnCellParsing);
            this.m_grid.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.OnCellStateChanged);
            this.m_grid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.OnCellValidating);
            this.m_grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnSortByColumn);
            this.m_grid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.OnDataError);
            this.m_grid.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // m_mnuGridContext
            // 
            this.m_mnuGridContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mniGoToLocation,
            this.toolStripSeparator3,
            this.copyToolStripMenuItem,
            this.m_mnuPaste,
            this.m_mntPointExtent,
            this.removeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.mergeSelectedFeaturesToolStripMenuItem,
            this.linksLengthSummaryToolStripMenuItem,
            this.m_mniResetLinksLengthByItsGeometrysLeng,
            this.m_mniturnLocationalDirection,
            this.toolStripSeparator4,
            this.m_mniSplitRow,
            this.hideToolStripMenuItem,
            this.removeNotSelectedRowsToolStripMenuItem,
            this.unhideToolStripMenuItem,
            this.removeAllToolStripMenuItem});
            this.m_mnuGridContext.Name = "m_mnuGridContext";
            resources.ApplyResources(this.m_mnuGridContext, "m_mnuGridContext");
            this.m_mnuGridContext.Opening += new System.ComponentModel.CancelEventHandler(this.OnGridContextMenuOpening);
            // 
            // m_mniGoToLocation
            // 
            this.m_mniGoToLocation.Name = "m_mniGoToLocation";
            resources.ApplyResources(this.m_mniGoToLocation, "m_mniGoToLocation");
            this.m_mniGoToLocation.Click += new System.EventHandler(this.OnGotoLocation);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mnuCopyLocationalAttr});
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            // 
            // m_mnuCopyLocationalAttr
            // 
            this.m_mnuCopyLocationalAttr.Name = "m_mnuCopyLocationalAttr";
            resources.ApplyResources(this.m_mnuCopyLocationalAttr, "m_mnuCopyLocationalAttr");
            this.m_mnuCopyLocationalAttr.Click += new System.EventHandler(this.OnCopyLocationalAttribute);
            // 
            // m_mnuPaste
            // 
            this.m_mnuPaste.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mergeToolStripMenuItem,
            this.overrideToolStripMenuItem});
            this.m_mnuPaste.Name = "m_mnuPaste";
            resources.ApplyResources(this.m_mnuPaste, "m_mnuPaste");
            // 
            // mergeToolStripMenuItem
            // 
            this.mergeToolStripMenuItem.Name = "mergeToolStripMenuItem";
            resources.ApplyResources(this.mergeToolStripMenuItem, "mergeToolStripMenuItem");
            this.mergeToolStripMenuItem.Click += new System.EventHandler(this.OnPasteMerge);
            // 
            // overrideToolStripMenuItem
            // 
            this.overrideToolStripMenuItem.Name = "overrideToolStripMenuItem";
            resources.ApplyResources(this.overrideToolStripMenuItem, "overrideToolStripMenuItem");
            this.overrideToolStripMenuItem.Click += new System.EventHandler(this.OnPasteOverride);
            // 
            // m_mntPointExtent
            // 
            this.m_mntPointExtent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jumpToStartOfLinkToolStripMenuItem,
            this.jumpToEndOfLinkToolStripMenuItem});
            this.m_mntPointExtent.Name = "m_mntPointExtent";
            resources.ApplyResources(this.m_mntPointExtent, "m_mntPointExtent");
            // 
            // jumpToStartOfLinkToolStripMenuItem
            // 
            this.jumpToStartOfLinkToolStripMenuItem.Name = "jumpToStartOfLinkToolStripMenuItem";
            resources.ApplyResources(this.jumpToStartOfLinkToolStripMenuItem, "jumpToStartOfLinkToolStripMenuItem");
            this.jumpToStartOfLinkToolStripMenuItem.Click += new System.EventHandler(this.OnPointExtentJumpToStartOfLink);
            // 
            // jumpToEndOfLinkToolStripMenuItem
            // 
            this.jumpToEndOfLinkToolStripMenuItem.Name = "jumpToEndOfLinkToolStripMenuItem";
            resources.ApplyResources(this.jumpToEndOfLinkToolStripMenuItem, "jumpToEndOfLinkToolStripMenuItem");
            this.jumpToEndOfLinkToolStripMenuItem.Click += new System.EventHandler(this.OnPointExtentJumpToEndOfLink);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mniRemoveAllFeaturesLocationalAttrs,
            this.m_mniRemoveSelectedLocationalAttrs});
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            // 
            // m_mniRemoveAllFeaturesLocationalAttrs
            // 
            this.m_mniRemoveAllFeaturesLocationalAttrs.Name = "m_mniRemoveAllFeaturesLocationalAttrs";
            resources.ApplyResources(this.m_mniRemoveAllFeaturesLocationalAttrs, "m_mniRemoveAllFeaturesLocationalAttrs");
            this.m_mniRemoveAllFeaturesLocationalAttrs.Click += new System.EventHandler(this.OnRemoveAllLocatonalAttributeOfSelectedFeature);
            // 
            // m_mniRemoveSelectedLocationalAttrs
            // 
            this.m_mniRemoveSelectedLocationalAttrs.Name = "m_mniRemoveSelectedLocationalAttrs";
            resources.ApplyResources(this.m_mniRemoveSelectedLocationalAttrs, "m_mniRemoveSelectedLocationalAttrs");
            this.m_mniRemoveSelectedLocationalAttrs.Click += new System.EventHandler(this.OnRemoveLocationalAttrCoverSelectedSegment);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mergeSelectedFeaturesToolStripMenuItem
            // 
            this.mergeSelectedFeaturesToolStripMenuItem.Name = "mergeSelectedFeaturesToolStripMenuItem";
            resources.ApplyResources(this.mergeSelectedFeaturesToolStripMenuItem, "mergeSelectedFeaturesToolStripMenuItem");
            this.mergeSelectedFeaturesToolStripMenuItem.Click += new System.EventHandler(this.OnMergeSelectedFeature);
            // 
            // linksLengthSummaryToolStripMenuItem
            // 
            this.linksLengthSummaryToolStripMenuItem.Name = "linksLengthSummaryToolStripMenuItem";
            resources.ApplyResources(this.linksLengthSummaryToolStripMenuItem, "linksLengthSummaryToolStripMenuItem");
            this.linksLengthSummaryToolStripMenuItem.Click += new System.EventHandler(this.OnLinkLengthSummary);
            // 
            // m_mniResetLinksLengthByItsGeometrysLeng
            // 
            this.m_mniResetLinksLengthByItsGeometrysLeng.Name = "m_mniResetLinksLengthByItsGeometrysLeng";
            resources.ApplyResources(this.m_mniResetLinksLengthByItsGeometrysLeng, "m_mniResetLinksLengthByItsGeometrysLeng");
            this.m_mniResetLinksLengthByItsGeometrysLeng.Click += new System.EventHandler(this.OnResetLinksLengthByGeometrysLength);
            // 
            // m_mniturnLocationalDirection
            // 
            this.m_mniturnLocationalDirection.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.turn_direction_16;
            this.m_mniturnLocationalDirection.Name = "m_mniturnLocationalDirection";
            resources.ApplyResources(this.m_mniturnLocationalDirection, "m_mniturnLocationalDirection");
            this.m_mniturnLocationalDirection.Click += new System.EventHandler(this.OnTurnLocationalDirection);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // m_mniSplitRow
            // 
            this.m_mniSplitRow.Name = "m_mniSplitRow";
            resources.ApplyResources(this.m_mniSplitRow, "m_mniSplitRow");
            this.m_mniSplitRow.Click += new System.EventHandler(this.OnSplitRow);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            resources.ApplyResources(this.hideToolStripMenuItem, "hideToolStripMenuItem");
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.OnHideRows);
            // 
            // removeNotSelectedRowsToolStripMenuItem
            // 
            this.removeNotSelectedRowsToolStripMenuItem.Name = "removeNotSelectedRowsToolStripMenuItem";
            resources.ApplyResources(this.removeNotSelectedRowsToolStripMenuItem, "removeNotSelectedRowsToolStripMenuItem");
            this.removeNotSelectedRowsToolStripMenuItem.Click += new System.EventHandler(this.OnRemoveNotSelectedRows);
            // 
            // unhideToolStripMenuItem
            // 
            this.unhideToolStripMenuItem.Name = "unhideToolStripMenuItem";
            resources.ApplyResources(this.unhideToolStripMenuItem, "unhideToolStripMenuItem");
            this.unhideToolStripMenuItem.Click += new System.EventHandler(this.UnHideAllRows);
            // 
            // removeAllToolStripMenuItem
            // 
            this.removeAllToolStripMenuItem.Name = "removeAllToolStripMenuItem";
            resources.ApplyResources(this.removeAllToolStripMenuItem, "removeAllToolStripMenuItem");
            this.removeAllToolStripMenuItem.Click += new System.EventHandler(this.OnRemoveAll);
            // 
            // m_toolBar
            // 
            resources.ApplyResources(this.m_toolBar, "m_toolBar");
            this.m_toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_btnToolAutoNumber,
            this.toolStripSeparator1,
            this.m_btnApply});
            this.m_toolBar.Name = "m_toolBar";
            // 
            // m_btnToolAutoNumber
            // 
            this.m_btnToolAutoNumber.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnToolAutoNumber.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.AutoNumber_16;
            resources.ApplyResources(this.m_btnToolAutoNumber, "m_btnToolAutoNumber");
            this.m_btnToolAutoNumber.Name = "m_btnToolAutoNumber";
            this.m_btnToolAutoNumber.Click += new System.EventHandler(this.OnAutoNumber);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // m_btnApply
            // 
            this.m_btnApply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnApply.Image = global::Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.Apply_16;
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Click += new System.EventHandler(this.OnApply);
            // 
            // m_mnuCellDrag
            // 
            this.m_mnuCellDrag.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mniAddOneFeaturePerLinkSequence,
            this.m_mniAddOneFeaturePerLink,
            this.m_mniMakeOnlyOneFeatureForAllRows,
            this.toolStripSeparator2,
            this.m_mniCopyValue});
            this.m_mnuCellDrag.Name = "m_mnuCellDrag";
            resources.ApplyResources(this.m_mnuCellDrag, "m_mnuCellDrag");
            // 
            // m_mniAddOneFeaturePerLinkSequence
            // 
            this.m_mniAddOneFeaturePerLinkSequence.Name = "m_mniAddOneFeaturePerLinkSequence";
            resources.ApplyResources(this.m_mniAddOneFeaturePerLinkSequence, "m_mniAddOneFeaturePerLinkSequence");
            this.m_mniAddOneFeaturePerLinkSequence.Click += new System.EventHandler(this.OnAddFeaturePerLinkSeq);
            // 
            // m_mniAddOneFeaturePerLink
            // 
            this.m_mniAddOneFeaturePerLink.Name = "m_mniAddOneFeaturePerLink";
            resources.ApplyResources(this.m_mniAddOneFeaturePerLink, "m_mniAddOneFeaturePerLink");
            this.m_mniAddOneFeaturePerLink.Click += new System.EventHandler(this.OnAddFeaturePerLink);
            // 
            // m_mniMakeOnlyOneFeatureForAllRows
            // 
            this.m_mniMakeOnlyOneFeatureForAllRows.Name = "m_mniMakeOnlyOneFeatureForAllRows";
            resources.ApplyResources(this.m_mniMakeOnlyOneFeatureForAllRows, "m_mniMakeOnlyOneFeatureForAllRows");
            this.m_mniMakeOnlyOneFeatureForAllRows.Click += new System.EventHandler(this.OnMakeOnlyOneFeatureForAllRows);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // m_mniCopyValue
            // 
            this.m_mniCopyValue.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.overrideExitingsValuesToolStripMenuItem,
            this.ingnoreCellWithValueToolStripMenuItem});
            this.m_mniCopyValue.Name = "m_mniCopyValue";
            resources.ApplyResources(this.m_mniCopyValue, "m_mniCopyValue");
            // 
            // overrideExitingsValuesToolStripMenuItem
            // 
            this.overrideExitingsValuesToolStripMenuItem.Name = "overrideExitingsValuesToolStripMenuItem";
            resources.ApplyResources(this.overrideExitingsValuesToolStripMenuItem, "overrideExitingsValuesToolStripMenuItem");
            this.overrideExitingsValuesToolStripMenuItem.Click += new System.EventHandler(this.OnCopyValueAndOverrideByDrag);
            // 
            // ingnoreCellWithValueToolStripMenuItem
            // 
            this.ingnoreCellWithValueToolStripMenuItem.Name = "ingnoreCellWithValueToolStripMenuItem";
            resources.ApplyResources(this.ingnoreCellWithValueToolStripMenuItem, "ingnoreCellWithValueToolStripMenuItem");
            this.ingnoreCellWithValueToolStripMenuItem.Click += new System.EventHandler(this.OnCopyValueIngoreExisting);
            // 
            // SegmentEditorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.Name = "SegmentEditorControl";
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            this.m_mnuGridContext.ResumeLayout(false);
            this.m_toolBar.ResumeLayout(false);
            this.m_toolBar.PerformLayout();
            this.m_mnuCellDrag.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// True when GetCreateFeatureFromSelection finds a result for the current selection; every
        /// out value it returns is discarded.
        /// </summary>
        public bool CanCreateFeatureFromSelection()
        {
            int row, startRow, endRow, selectedRow, linkseqIndex;
            QuadriLocationalAttributeType locAttrType = null;
            QuadriLocationalAttributeType directionType = null;
            return GetCreateFeatureFromSelection(out linkseqIndex, out row,
                                                          out startRow, out endRow, out selectedRow,
                                                          out locAttrType, out directionType) != null;
        }

    }
}
