/*
 * Lets a grid of road-network segments and their feature attributes be edited, with row 0 and row
 * 1 holding column headers and data rows starting at index 2. Columns up to m_maxLinkCol describe
 * reference links and their parts; later columns hold feature attributes, each cell driven by a
 * CellController found through GetController. Editing runs through three grid events in a fixed
 * order: OnCellBeginEdit can refuse the edit, OnCellValidating sets m_userApplyEdit, and
 * OnCellEndEdit writes to the model only when that flag is set. Model writes are wrapped in a
 * TransactionManager edit and a model update, and m_objModifiedByThisControl is raised for their
 * duration. The Reload, AppendLinkFromSelection and selection methods rebuild or extend the rows
 * and keep the grid's highlight in step with the current selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using log4net;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl : UserControl
    {
        #region Others
        /// <summary>
        /// Decides whether an edit may start, and cancels it when it may not. Link columns and
        /// feature columns follow separate checks, and the lane column also opens a lane hint
        /// popup.
        /// </summary>
        private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex <= m_maxLinkCol)
            {
                // The segment position columns (from/to) change where a feature sits, so they are
                // gated by the feature-edit permission rather than the link-edit one.
                if (e.ColumnIndex == m_linkFromColIndex || e.ColumnIndex == m_linkToColIndex)
                {
                    e.Cancel = !TransactionManager.Ins.CanEditFeature(Editor, Binder.Current?.ActiveModel);
                }
                else
                {
                    DataGridViewCell tempCell = m_grid[e.ColumnIndex, e.RowIndex];
                    SegmentInfor sInfo = tempCell.OwningRow.Tag as SegmentInfor;

                    // A row with no SegmentInfor, or one whose segment has no reference link part,
                    // has nothing to edit in the link columns.
                    if (sInfo == null || sInfo.RefLinkPart == null)
                        e.Cancel = true;
                    else
                    {
                        // check correct version
                        QuadriRefLinkPart tRlp = sInfo.RefLinkPart;

                        // A link part is editable when its server state is Novaedit or Empty, or
                        // when its (net element id, part number) pair has been opened for edit;
                        // otherwise the edit is refused and a message tells the user to open the
                        // correct version.
                        if (tRlp.ServerState != QuadriItemServerState.Novaedit &&
                            tRlp.ServerState != QuadriItemServerState.Empty &&
                            !m_linkOpenForEdit.Contains(new Tuple<int, int>(tRlp.RefLink.NetElementId, tRlp.RefLinkPartNumber)))
                        {
                            e.Cancel = true;
                            UserLog.Info(Resources.NeedCorrectVersionLinkToEdit);
                            return;
                        }

                        // The edit also needs a modifiable link attribute column and link-edit
                        // permission; the lane popup below is shown only when both hold.
                        e.Cancel = !IsModifiableLinkAttrCol(e.ColumnIndex) || !TransactionManager.Ins.CanEditLink(Editor, Binder.Current?.ActiveModel);

                        Dictionary<String, String> laneCodes = null;

                        if (!e.Cancel)
                        {
                            if (e.ColumnIndex == m_linkLaneColIndex)
                            {
                                if (sInfo.RefLinkPart != null)
                                    laneCodes = NetworkHelper.GetLaneCodes(sInfo.RefLinkPart);

                                DataGridViewCell cell = this.m_grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                                this.m_laneCellEditing = new KeyValuePair<int, int>(e.RowIndex, e.ColumnIndex);
                                Rectangle bound = this.m_grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                                bound = this.m_grid.RectangleToScreen(bound);
                                Rectangle screen = Screen.FromControl(this).Bounds;
                                int top = 0;
                                int left = 0;
                                // Places the lane popup just below the cell, or 154 pixels above
                                // the cell's top when it would run past the bottom of the screen;
                                // the cell's left edge gives the horizontal position.
                                if (bound.Bottom + 154 > screen.Bottom)
                                    left = bound.Top - 154;
                                else
                                    left = bound.Bottom;
                                top = bound.Left;
                                LaneHintForm.Ins.PositionTop = left;
                                LaneHintForm.Ins.PositionLeft = top;
                                // The popup is a single shared instance, so it is only shown if it
                                // is not already open; its position is updated either way.
                                if (!LaneHintForm.Ins.Visible)
                                    LaneHintForm.Ins.show(m_grid, cell, laneCodes, this);
                            }
                        }
                    }
                }
            }
            else
            {

                DataGridViewCell cell = m_grid[e.ColumnIndex, e.RowIndex];
                FeatureAttributeCellController ctrl = GetController(cell, false) as FeatureAttributeCellController;

                // check correct version
                QuadriFeatureItem feature = ctrl.Feature;

                // Same version rule as for link parts: Novaedit or Empty features, or features
                // whose id is in m_featureOpenForEdit, may be edited.
                if (feature.FeatureState != QuadriItemServerState.Novaedit && feature.FeatureState != QuadriItemServerState.Empty &&
                    !m_featureOpenForEdit.Contains(feature.FeatureId))
                {
                    e.Cancel = true;
                    UserLog.Info(Resources.NeedCorrectVersionToEdit);
                    return;
                }

                e.Cancel = !TransactionManager.Ins.CanEditFeature(Editor, Binder.Current?.ActiveModel);
            }
        }

        /// <summary>
        /// Writes an accepted edit back to the model. Date columns and the length column of a link
        /// part are handled here directly; any other cell is passed to its controller.
        /// </summary>
        private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Rows 0 and 1 are header rows and are never written back.
            if (e.RowIndex < 2) return;

            // m_userApplyEdit is set by OnCellValidating only when the value changed and
            // validated; clearing it here means each accepted edit is applied once.
            if (!m_userApplyEdit)
                return;

            m_userApplyEdit = false;

            DataGridViewCell cell = this.m_grid[e.ColumnIndex, e.RowIndex];
            IDataGridViewEditingCell editingCell = cell as IDataGridViewEditingCell;

            DateTime? newDate;
            if (e.ColumnIndex == m_linkMeasureDateColIndex ||
                e.ColumnIndex == m_linkStartDateColIndex ||
                e.ColumnIndex == m_linkEndDateColIndex) //this is cell is from LinkPart section
            {
                DataGridViewRow row = this.m_grid.Rows[e.RowIndex];

                SegmentInfor segInfo = row.Tag as SegmentInfor;
                if (segInfo != null && segInfo.RefLinkPart != null && !segInfo.RefLinkPart.IsReadOnly)
                {
                    try
                    {
                        // The edit transaction is opened before the model update and closed after
                        // it in the finally block, so both are released even if a setter throws.
                        TransactionManager.Ins.BeginEdit(Editor, Binder.Current?.ActiveModel);
                        segInfo.RefLinkPart.Model.BeginUpdate();

                        m_objModifiedByThisControl = true;

                        newDate = null;
                        // An empty cell clears the date instead of setting one.
                        if (!cell.Value.IsNull())
                            newDate = (DateTime)cell.Value;
                            
                        if (e.ColumnIndex == m_linkMeasureDateColIndex)
                            segInfo.RefLinkPart.DateOfMeasurement = newDate;
                        else if (e.ColumnIndex == m_linkStartDateColIndex)
                            segInfo.RefLinkPart.StartDate = newDate;
                        else
                            segInfo.RefLinkPart.EndDate = newDate;
                    }
                    finally
                    {
                        segInfo.RefLinkPart.Model.EndUpdate();
                        TransactionManager.Ins.EndEdit(Editor, Binder.Current?.ActiveModel);

                        m_objModifiedByThisControl = false;
                    }
                }
            }
            else if (e.ColumnIndex == m_linkLColIndex)
            {
                // If the text does not parse, len stays 0 and the len > 0 check below skips the
                // write entirely.
                double len = 0;
                double networkLength = 0;
                double.TryParse(cell.Value.ToString(), out len);

                SegmentInfor seginfo = this.m_grid.Rows[e.RowIndex].Tag as SegmentInfor;

                if (len > 0)
                {
                    try
                    {
                        TransactionManager.Ins.BeginEdit(Editor, Binder.Current?.ActiveModel);
                        seginfo.RefLinkPart.Model.BeginUpdate();

                        m_objModifiedByThisControl = true;

                        var refLinkPart = seginfo.RefLinkPart;

                        // The typed length covers only this segment. It is scaled up to the whole
                        // network length of the part by dividing by the segment's share of the
                        // relative range. Example with links included: part ports at 0.2 and 0.5
                        // (span 0.3), segment RelFrom 0.2 and RelTo 0.35, typed 50 gives 50 * 0.3
                        // / 0.15 = 100.
                        if (m_settings.IncludeLink && refLinkPart != null)
                        {
                            var refLinkStartPortPos = refLinkPart.StartPort.Location;
                            var refLinkEndPortPos = refLinkPart.EndPort.Location;

                            var refLinkLength = refLinkEndPortPos - refLinkStartPortPos;

                            // A part span at or below 0.00001 leaves networkLength at 0, so the
                            // division by a near-zero span is never used.
                            if (refLinkLength > 0.00001)
                                networkLength = (len * refLinkLength) / (seginfo.RelTo - seginfo.RelFrom);
                        }
                        else
                        {
                            // Without links, the segment range alone scales the value; for example
                            // 30 typed over RelFrom 0.2 to RelTo 0.5 gives 30 / 0.3 = 100.
                            networkLength = len / (seginfo.RelTo - seginfo.RelFrom);
                        }

                        seginfo.RefLinkPart.Length = networkLength;
                        // A length typed here sets the part's measurement method to 1, and the
                        // measurement method cell is then re-initialised so it shows the new
                        // method.
                        seginfo.RefLinkPart.MeasurementMethod = 1;

                        if (m_linkMeasureMethodColIndex >= 0)
                        {

                            DataGridViewCell cell1 = cell.OwningRow.Cells[m_linkMeasureMethodColIndex];

                            LinkMeasurementCellController measureCtrl = GetController(cell1, false) as LinkMeasurementCellController;

                            if (measureCtrl != null)
                                measureCtrl.InitCell(cell1);
                            else
                            {
                                // Hint: find in it master cell.
                                MergedCell mCell = cell1 as MergedCell;
                                LinkMeasurementCellController mesureMasterCtrl = GetController(mCell.OwnerCell, false) as LinkMeasurementCellController;
                                if (mesureMasterCtrl != null)
                                    mesureMasterCtrl.InitCell(mCell.OwnerCell);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        UserLog.Error(ex.Message, ex);
                    }
                    finally
                    {
                        // update AB of segments with same refLink
                        for (int r = 2; r < m_grid.RowCount; r++)
                        {
                            DataGridViewRow row = m_grid.Rows[r];

                            SegmentInfor sInfo = row.Tag as SegmentInfor;
                            if (sInfo != null && sInfo.RefLinkPart != null && sInfo.RefLinkPart.RefLinkPartNumber == seginfo.RefLinkPart.RefLinkPartNumber)
                            {
                                cell = row.Cells[m_linkLColIndex];

                                cell.Value = sInfo.GetLength(m_settings.IncludeLink);
                            }
                        }

                        seginfo.RefLinkPart.Model.EndUpdate();
                        TransactionManager.Ins.EndEdit(Editor, Binder.Current?.ActiveModel);
                        m_objModifiedByThisControl = false;
                    }
                }
            }
            else
            {
                // Any other column: the controller first records the new value; when
                // m_applyAfterEdit is set, it also applies the value to the model at once.
                // Otherwise the value waits for OnApply.
                CellController ctrl = GetController(cell, false);

                if (ctrl != null)
                {
                    ctrl.CellValueIsChanged(cell);
                    bool isFeatureFromAndToCellChange = false;
                    if (m_applyAfterEdit)
                    {
                        try
                        {
                            TransactionManager.Ins.BeginEdit(Editor, Binder.Current?.ActiveModel);
                            m_objModifiedByThisControl = true;
                            // Apply reports whether a feature's from/to position changed, which
                            // decides whether the grid must be rebuilt.
                            isFeatureFromAndToCellChange = ctrl.Apply(cell);
                        }
                        finally
                        {
                            TransactionManager.Ins.EndEdit(Editor, Binder.Current?.ActiveModel);

                            if (e.ColumnIndex == m_linkFromColIndex || e.ColumnIndex == m_linkToColIndex)
                            {
                                // reload if feature position is changed
                                if (isFeatureFromAndToCellChange)
                                {
                                    // The rebuild is queued with BeginInvoke, so it runs on the UI
                                    // thread after this end-edit handler has returned instead of
                                    // reshaping the grid while the event is still in progress.
                                    this.BeginInvoke(new Action<SegmentEditorControl>((se =>
                                    {
                                        // Hint: reload
                                        HashSet<int> preserveFeatureOpenForEdit = new HashSet<int>(se.m_featureOpenForEdit);

                                        se.Reload(false);
                                        if (se.m_objects != null)
                                        {
                                            // Hint: reset feature into correction mode.
                                            se.m_featureOpenForEdit = preserveFeatureOpenForEdit;
                                            se.m_objects.Project.FeatureIDsOpenForCorrection = preserveFeatureOpenForEdit.ToList();
                                            se.FinalSetupCell(-1);
                                        }
                                    })), this);
                                }
                            }

                            this.m_objModifiedByThisControl = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets the cell's controller convert the typed text into a cell value; cells without a
        /// controller keep the grid's default parsing.
        /// </summary>
        private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridViewCell cell = this.m_grid[e.ColumnIndex, e.RowIndex];
            CellController ctrl = GetController(cell, false);

            if (ctrl != null)
            {
                e.ParsingApplied = ctrl.Parsing(cell, e);
            }
        }
        
        /// <summary>
        /// Lets the cell's controller produce the displayed value; cells without a controller keep
        /// the grid's default formatting.
        /// </summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            DataGridViewCell cell = this.m_grid[e.ColumnIndex, e.RowIndex];
            CellController ctrl = GetController(cell, false);

            if (ctrl != null)
            {
                e.FormattingApplied = ctrl.Formatting(cell, e);
            }
        }

       

        /// <summary>
        /// Grid data errors are logged to the user log instead of being shown by the grid's default
        /// error dialog.
        /// </summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception != null)
                UserLog.Error(e.Exception.Message, e.Exception);
            else
                UserLog.Error("Unknown error!");
        }

        private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewCell cell = this.m_grid[e.ColumnIndex, e.RowIndex];

            // Only a cell that is in edit mode and whose formatted value actually changed is
            // validated. Otherwise m_userApplyEdit is left as it was, and OnCellEndEdit clears it
            // after each use.
            if (cell.IsInEditMode && !object.Equals(e.FormattedValue, cell.FormattedValue))
            {
                CellController ctrl = GetController(cell, false);

                // Cells whose controller reports CanEdit as false are not validated, so they pass.
                if (ctrl != null && ctrl.CanEdit)
                {
                    e.Cancel = !ctrl.Validate(cell, e);
                }


                // This flag is what lets OnCellEndEdit write the value; a cancelled validation
                // keeps the edit from reaching the model.
                this.m_userApplyEdit = !e.Cancel;
            }
        }
        #endregion


        #region Public API
        /// <summary>
        /// True when any feature attribute cell in a data row has a modified controller; the scan
        /// stops at the first one. With no net elements loaded it is always false.
        /// </summary>
        public bool IsModified
        {
            get
            {
                if (this.m_objects == null || this.m_objects.Count == 0) return false;

                for (int r = 2; r < this.m_grid.RowCount; r++)
                {
                    DataGridViewRow row = this.m_grid.Rows[r];
                    for (int c = this.m_maxLinkCol + 1; c < this.m_grid.ColumnCount; ++c)
                    {
                        DataGridViewCell cell = row.Cells[c];

                        CellController ctrl = GetController(cell, false);

                        if (ctrl != null && ctrl.IsModified)
                            return true;

                    }
                }

                return false;
            }
        }


        /// <summary>
        /// Applies every modified feature attribute cell in one model update. It does nothing when
        /// no net elements are loaded. It also does nothing in apply-after-edit mode, because there
        /// OnCellEndEdit has already applied each cell.
        /// </summary>
        public void OnApply(object sender, EventArgs e)
        {
            if (this.m_objects == null || this.m_objects.Count == 0) return;
            if (this.m_applyAfterEdit) return;

            QuadriModel model = this.m_objects.Model;

            try
            {
                m_objModifiedByThisControl = true;
                model.BeginUpdate();

                for (int r = 2; r < this.m_grid.RowCount; r++)
                {
                    DataGridViewRow row = this.m_grid.Rows[r];
                    for (int c = this.m_maxLinkCol + 1; c < this.m_grid.ColumnCount; ++c)
                    {
                        DataGridViewCell cell = row.Cells[c];

                        CellController ctrl = GetController(cell, false);

                        if (ctrl != null)
                            if (ctrl.IsModified)
                                ctrl.Apply(cell);


                    }
                }
            }

            finally
            {
                model.EndUpdate();
                m_objModifiedByThisControl = false;
            }

        }

        /// <summary>
        /// Includes the two header rows, so an empty grid with headers reports 2.
        /// </summary>
        public int RowCount
        {
            get
            {
                return this.m_grid.RowCount;
            }
        }

        #endregion

        #region Private API




        /// <summary>
        /// Builds the segment for a row and reserves its per-feature-type slots from the current
        /// header layout.
        /// </summary>
        SegmentInfor CreateSegmentInfor(QuadriRefLink refLink, QuadriRefLinkPart refLinkPart,
           double relFrom, double relTo, QuadriFeatureItem feature = null)
        {
            SegmentInfor rt = new SegmentInfor(refLink, refLinkPart, relFrom, relTo, feature);

            UpdateSegmentInfor(rt);
            return rt;
        }

        /// <summary>
        /// Walks the row-0 header cells of the feature columns. A merged header spans ColSpan
        /// columns, so i jumps to the last column it covers. Each header Tag pairs a feature type
        /// with an int. PrepareRoomForFeature is called with that int plus one when the type
        /// differs from the previous header, and also at the last column. Example: headers A, A, B
        /// call it for the first A and for B.
        /// </summary>
        void UpdateSegmentInfor(SegmentInfor segInfo)
        {
            DataGridViewRow atypRow = m_grid.Rows[0];

            int fid = 0;

            for (int i = this.m_maxLinkCol + 1; i < this.m_grid.ColumnCount; i++)
            {

                DataGridViewCell cell = atypRow.Cells[i];
                IMergableCell mergagbleCell = cell as IMergableCell;
                int colsSpan = 1;
                if (mergagbleCell != null)
                    colsSpan = (int)mergagbleCell.ColSpan;

                i = i + colsSpan - 1;

                KeyValuePair<QuadriFeatureTypeItem, int> lNode = (KeyValuePair<QuadriFeatureTypeItem, int>)cell.Tag;

                int fid2 = lNode.Key.FeatureTypeId;

                if (fid != fid2 || i >= this.m_grid.ColumnCount - 1)
                {
                    segInfo.PrepareRoomForFeature(fid2, lNode.Value + 1);
                }

                fid = fid2;
            }
        }

        /// <summary>
        /// Adds the first object of the given set, or of the current selection, as a new reference
        /// link under the mother feature. One row is added per current link part when links are
        /// shown, otherwise a single row for the whole link.
        /// </summary>
        public void AppendLinkFromSelection(IEnumerable<IObjectBase> objs)
        {
            if (this.m_motherFeature == null)
                return;

            if (objs == null)
            {
                // Falls back to the current selection only when exactly one object is selected.
                ReadOnlySelectionSet oss = SelectManager.Instance.CurrentSelection;
                if (oss.Count != 1) return;

                objs = oss.AllObjectItems;
            }

            QuadriRefLink refLink = null;
            QuadriRefLinkPart refLinkPart = null;

            int currRowIndex = this.m_grid.RowCount;
            int firstMergeStartRowIndex = this.m_grid.RowCount;

            QuadriRefLink tryLink = objs.First() as QuadriRefLink;


            // Hint: Segment can only link to refLink that not is in the segment.
            if (tryLink != null && (this.m_objects == null || !this.m_objects.ContainsItem(tryLink)))
            {
                int firstLinkRowIndex = -1;

                this.m_grid.SuspendLayout();

                DataGridViewRow atypRow = this.m_grid.Rows[0];
                DataGridViewRow itypRow = this.m_grid.Rows[1];

                if (m_settings.IncludeLink)
                {
                    QuadriRefLinkPartSet tempColl = tryLink.GetRefLinkParts();

                    for (int i = 0; i < tempColl.Count; i++)
                    {
                        QuadriRefLinkPart part = tempColl.GetItem(i);

                        // Parts with an end date are skipped, so only current parts get rows.
                        if (part.EndDate != null) continue;

                        SegmentInfor segInfo = CreateSegmentInfor(tryLink, part, part.StartPort.Location, part.EndPort.Location, null);

                        int newRowIndex = this.m_grid.Rows.Add();
                        DataGridViewRow newRow = this.m_grid.Rows[newRowIndex];

                        // UpdateRow advances refLink, refLinkPart, currRowIndex and
                        // firstMergeStartRowIndex through ref parameters; the merge ranges below
                        // depend on those updated values.
                        this.UpdateRow(newRow, atypRow, itypRow, segInfo, ref refLink, null, null, newRowIndex - 2, ref currRowIndex, ref refLinkPart, ref firstMergeStartRowIndex);

                        // The first visible new row becomes the start of the sequence column merge
                        // and the row scrolled into view.
                        if (firstLinkRowIndex < 0)
                            if (newRow.Visible)
                                firstLinkRowIndex = newRowIndex;

                    }

                    MergeCell(this.m_linkSeqColIndex, firstLinkRowIndex, this.m_linkSeqColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                    // The part-level columns are merged from firstMergeStartRowIndex to the last
                    // row only when UpdateRow set a link part. A negative column index means that
                    // column is not shown.
                    if (refLinkPart != null)
                    {
                        if (this.m_linkStartDateColIndex >= 0)
                            MergeCell(this.m_linkStartDateColIndex, firstMergeStartRowIndex, this.m_linkStartDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                        if (this.m_linkEndDateColIndex >= 0)
                            MergeCell(this.m_linkEndDateColIndex, firstMergeStartRowIndex, this.m_linkEndDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                        if (m_linkLaneColIndex >= 0)
                            MergeCell(this.m_linkLaneColIndex, firstMergeStartRowIndex, this.m_linkLaneColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                        if (this.m_linkMeasureMethodColIndex >= 0)
                            MergeCell(this.m_linkMeasureMethodColIndex, firstMergeStartRowIndex, this.m_linkMeasureMethodColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                        if (this.m_linkMeasureDateColIndex >= 0)
                            MergeCell(this.m_linkMeasureDateColIndex, firstMergeStartRowIndex, this.m_linkMeasureDateColIndex, this.m_grid.RowCount - 1, m_mergedColor);

                        if (this.m_refLinkPartAttrIndexies != null)
                        {
                            foreach (int col in this.m_refLinkPartAttrIndexies)
                                MergeCell(col, firstMergeStartRowIndex, col, this.m_grid.RowCount - 1, m_mergedColor);
                        }
                    }
                }
                else
                {
                    // Without link parts, the segment covers the whole link from relative position
                    // 0 to 1.
                    SegmentInfor segInfo = CreateSegmentInfor(tryLink, null, 0, 1, null);

                    int newRowIndex = this.m_grid.Rows.Add();
                    DataGridViewRow newRow = this.m_grid.Rows[newRowIndex];

                    this.UpdateRow(newRow, atypRow, itypRow, segInfo, ref refLink, null, null, newRowIndex - 2, ref currRowIndex, ref refLinkPart, ref firstMergeStartRowIndex);
                    firstLinkRowIndex = newRowIndex;
                }

                this.FinalSetupCell(firstLinkRowIndex);

                this.m_grid.FirstDisplayedScrollingRowIndex = firstLinkRowIndex;
                this.m_grid.ResumeLayout();

                // The net element set is created from the link's project on first use; the link is
                // added only after its rows are built.
                if (this.m_objects == null)
                    this.m_objects = tryLink.Project.GetEmptyNetElementSet();

                this.m_objects.AddItem(tryLink);
            }
            else
            {
    
                if (tryLink == null)
                    UserLog.Warn(Resources.AppendRefLinkSelectRefLink);
                else
                    UserLog.Warn(Resources.AppendRefLinkSelectRefLinkAdded);
            }
        }

        /// <summary>
        /// Connects the feature along the segment's own link and relative range.
        /// </summary>
        protected void ConnectToRefLink(QuadriFeatureItem feature, SegmentInfor segmentInfo,
            QuadriLocationalAttributeType locType, QuadriLocationalAttributeType locMemberType)
        {
            ConnectToRefLink(feature, segmentInfo.RefLink, segmentInfo.RelFrom, segmentInfo.RelTo, locType, locMemberType);
        }

        /// <summary>
        /// Creates a locational attribute of locType on the feature and places it on refLink. When
        /// a member type is given and differs from locType, the locType attribute is a list extent,
        /// and the placed attribute is created as a new entry of that list instead.
        /// </summary>
        protected void ConnectToRefLink(QuadriFeatureItem feature, QuadriRefLink refLink,
            double startPos, double endPos, QuadriLocationalAttributeType locType, QuadriLocationalAttributeType locMemberType)
        {
            QuadriLocationalAttributeSet atypes = feature.LocationalAttributes;

            QuadriLocationalAttributeType actualLocMemberType =
                locMemberType == null ? locType : locMemberType;

            // A linear extent takes both positions with increasing direction. A point extent takes
            // only startPos, and endPos is ignored. Any other extent type gets no attribute.
            if (actualLocMemberType.ExtentType == QuadriExtentType.Linear)
            {
                QuadriBaseLocationalAttribute geotmp = atypes.CreateNewLocationalAttribute(locType.Id);

                if (locType.Id != actualLocMemberType.Id)
                {
                    QuadriListExtentAttribute lattype = geotmp as QuadriListExtentAttribute;
                    QuadriLocationalAttributeList motherLatList = lattype.List;
                    geotmp = motherLatList.CreateNewLocationalAttribute();
                }

                QuadriLineExtentAttribute geotype = geotmp as QuadriLineExtentAttribute;
                geotype.RefLink = refLink;
                geotype.Direction = QuadriDirection.Increasing;

                geotype.Start = startPos;
                geotype.End = endPos;

            }
            else if (actualLocMemberType.ExtentType == QuadriExtentType.Point)
            {
                QuadriBaseLocationalAttribute itmp = atypes.CreateNewLocationalAttribute(locType.Id);
                if (locType.Id != actualLocMemberType.Id)
                {
                    QuadriListExtentAttribute iittype = itmp as QuadriListExtentAttribute;
                    QuadriLocationalAttributeList iMotherLatList = iittype.List;
                    itmp = iMotherLatList.CreateNewLocationalAttribute();
                }

                QuadriPointExtentAttribute itype = itmp as QuadriPointExtentAttribute;
                itype.RefLink = refLink;
                itype.Location = startPos;
            }
        }



        /// <summary>
        /// True when a locational attribute type, and possibly a member type, can be found for the
        /// feature type; both are returned through the out parameters.
        /// </summary>
        protected bool CanCreateFeature(QuadriFeatureTypeItem fType, out QuadriLocationalAttributeType locType, out QuadriLocationalAttributeType locMemberType)
        {
            return UtilFunc.FindLocationAttrType(fType, out locType, out locMemberType);
        }

        /// <summary>
        /// Sets and returns the cell's tooltip. The feature-creation hint appears only when the
        /// mother feature is editable, the cell has no feature, GetFeatureType(cell).Value is 0,
        /// and the row carries a SegmentInfor; in every other case the tooltip is cleared.
        /// </summary>
        string SetCellToolTip(DataGridViewCell cell)
        {
            string toolCaption = string.Empty;

            if (m_motherFeature != null && !m_motherFeature.ReadOnly)
            {
                FeatureCellController fctrl = GetController(cell, false) as FeatureCellController;
                if (fctrl == null || fctrl.Feature == null)
                {
                    if (this.GetFeatureType(cell).Value == 0)
                    {
                        DataGridViewRow row = cell.OwningRow;
                        SegmentInfor sInfo = row.Tag as SegmentInfor;

                        if (sInfo != null)
                            toolCaption = Resources.CreateFeatureToolTip;
                    }
                }
            }

            cell.ToolTipText = toolCaption;

            return toolCaption;
        }

        /// <summary>
        /// Rebuilds the grid from whichever source is set, checked in order: mother feature, then
        /// route, then the net element set. Afterwards the current selection is highlighted again.
        /// </summary>
        public void Reload(bool checkForRemoved = false)
        {
            if (m_motherFeature != null)
            {
                // With checkForRemoved, a mother feature that is no longer alive or is disposed
                // resets the control instead of being loaded.
                if (!checkForRemoved || (m_motherFeature.IsAlive && !(m_motherFeature as QuadriBase).IsDisposed()))
                    LoadFromMotherFeature(m_motherFeature, m_motherAssocListType);
                else
                    Reset();

            }
            else if (m_route != null)
                this.LoadFromRoute(Binder.Current?.ActiveModel, m_route);
            else
            {
                bool netelAlive = m_objects != null && m_objects.IsAlive;
                // With checkForRemoved, dead or disposed net elements are dropped. If none remain,
                // m_objects becomes null. A set that is itself not alive is passed on without
                // filtering.
                if (checkForRemoved && m_objects != null && netelAlive)
                {
                    QuadriNetElementSet temp = m_objects.Project.GetEmptyNetElementSet();
                    for (int i = 0; i < m_objects.Count; i++)
                    {
                        QuadriNetElementItem qet = m_objects.GetItem(i);
                        if (qet != null && !qet.IsDisposed() && qet.IsAlive)
                            temp.AddItem(qet);
                    }
                    m_objects = temp.Count == 0 ? null : temp;
                }

                this.NetElements = m_objects;
            }

            MarkSelectedObjectInGrid();
        }

        /// <summary>
        /// Refreshes the from/to header captions, adding " (m)" when positions are shown in meters,
        /// and has each row's position controller recompute its cell. Nothing happens when neither
        /// column exists.
        /// </summary>
        public void UpdateSegmentPosition()
        {
            if (m_linkFromColIndex < 0 && m_linkToColIndex < 0)
                return;

            DataGridViewRow itypRow = this.m_grid.Rows[1];

            string displaySignal = LinkSeqSettingManager.Instance.ShowPositionAsMeter ? " (m)" : string.Empty;

            if (m_linkFromColIndex >= 0)
                itypRow.Cells[m_linkFromColIndex].Value = Resources.Link_From_Header + displaySignal;
            if (m_linkToColIndex >= 0)
                itypRow.Cells[m_linkToColIndex].Value = Resources.Link_To_Header + displaySignal;

            for (int r = 2; r < this.m_grid.RowCount; r++)
            {
                DataGridViewRow row = this.m_grid.Rows[r];

                if (m_linkFromColIndex >= 0)
                {
                    DataGridViewCell cell = row.Cells[m_linkFromColIndex];
                    // Every data row's from/to cell is expected to carry its
                    // SegmentPositionController in Tag.
                    SegmentPositionController ctrl = cell.Tag as SegmentPositionController;
                    ctrl.ResetCellValue();
                }
                if (m_linkToColIndex >= 0)
                {
                    DataGridViewCell cell = row.Cells[m_linkToColIndex];
                    SegmentPositionController ctrl = cell.Tag as SegmentPositionController;
                    ctrl.ResetCellValue();
                }
            }
        }

        /// <summary>
        /// Highlights the first grid cell of the single selected feature, optionally scrolling to
        /// it, and returns that cell. It returns null for no selection, several selected objects, a
        /// non-feature, or a feature with no cell in the grid.
        /// </summary>
        public DataGridViewCell MarkSelectedObjectInGrid(bool scrolToCell = false)
        {

            ReadOnlySelectionSet oss = SelectManager.Instance.CurrentSelection;
            if (oss.Count != 1)
                return null;

            IObjectBase obj = oss.FirstObjectItem;

            QuadriFeatureItem feature = obj as QuadriFeatureItem;
            if (feature != null)
            {
                QuadriFeatureTypeItem fType = feature.FeatureType;
                QuadriAttributeTypeSet allAType = fType.AttributeTypes;

                for (int atypIdx = 0; atypIdx < allAType.Count; atypIdx++)
                {
                    QuadriAttributeType atyp = allAType[atypIdx];
                    if (m_settings.IsAtypeIncluded(fType, atyp))
                    {
                        // The controller key puts the feature id in the upper 32 bits and the
                        // attribute type id in the lower 32; for example feature 5 with attribute
                        // type 7 gives 5 << 32 + 7 = 21474836487.
                        ulong featureTypeAttrTypeKey = (ulong)feature.FeatureId;
                        featureTypeAttrTypeKey = featureTypeAttrTypeKey << 32;
                        featureTypeAttrTypeKey = featureTypeAttrTypeKey + (ulong)atyp.Id;

                        CellController ctrl;
                        if (m_featureAttr2Controller.TryGetValue(featureTypeAttrTypeKey, out ctrl))
                        {
                            if (ctrl.CellCount > 0)
                            {
                                // suppress the selection changed handler, since this is not a user interaction.
                                try
                                {
                                    // The selection-changed handler is suppressed while the
                                    // highlight is set here, and the finally block turns it back
                                    // on and resumes layout even on the early return.
                                    m_disbaleSelectedEventHandler = true;

                                    m_grid.SuspendLayout();

                                    m_grid.ClearSelection();
                                    DataGridViewCell cell = ctrl[0];

                                    cell.Selected = true;

                                    if (scrolToCell)
                                    {
                                        try
                                        {
                                            // Scrolling can throw in some grid states; the error
                                            // is logged and the selected cell is still returned.
                                            m_grid.FirstDisplayedCell = cell;
                                        }
                                        catch (Exception e)
                                        {
                                            LogManager.GetLogger(MethodBase.GetCurrentMethod().Name).Error(e.Message, e);
                                        }
                                    }

                                    return cell;

                                }
                                finally
                                {
                                    m_grid.ResumeLayout();
                                    m_disbaleSelectedEventHandler = false;
                                }
                            }
                        }
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// True only when the current cell is a feature attribute cell in a data row with a
        /// feature. That feature must also be open for edit, or have server state Novaedit or
        /// Empty, the same rule OnCellBeginEdit uses.
        /// </summary>
        private bool IsEditableObject()
        {
            DataGridViewCell currCell = m_grid.CurrentCell;

            if (currCell != null && currCell.ColumnIndex > m_maxLinkCol && currCell.RowIndex >= 2)
            {
                FeatureCellController ctrl = GetController(currCell, false) as FeatureCellController;

                if (ctrl == null || ctrl.Feature == null) return false;

                QuadriFeatureItem tempFeature = ctrl.Feature;

                if (this.m_featureOpenForEdit.Contains(tempFeature.FeatureId) ||
                         tempFeature.FeatureState == QuadriItemServerState.Novaedit ||
                         tempFeature.FeatureState == QuadriItemServerState.Empty)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Exposes the correction-mode flag held by this control; setting it changes only the flag.
        /// </summary>
        public bool GetIsFeatureCorrectionMode()
        {
            return m_isFeatureCorrectionMode;
        }

        public void SetIsFeatureCorrectionMode(bool v)
        {
            m_isFeatureCorrectionMode = v;
        }
        #endregion
    }
}
