/*
 * Carries out the segment editor's grid actions on the currently loaded reference links. These
 * actions remove locational attributes under selected segments, narrow the grid to the selection,
 * turn feature direction, append neighbouring reference links, build a route from the line extents
 * of a feature set, put features to historical, and move point extents to link-part ends. Grid
 * rows 0 and 1 are headings, and every row from index 2 carries a SegmentInfor in its Tag. Model
 * edits run between TransactionManager BeginEdit and EndEdit, with m_objModifiedByThisControl set
 * true only until the finally block resets it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Core.Collections;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using System.ComponentModel;
using System.Linq;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Error;
using Cyvovo.Novapoint.Core.Network.Interactions;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using System.Drawing;
using Cyvovo.Core.Math;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor {
    /// <summary>
    /// Control for showing attribute values in segment form. 
    /// Show link and section, one row can show more than 1 segment in different links.
    /// </summary>
    public partial class SegmentEditorControl : UserControl {
        /// <summary>
        /// Builds the list of segments under the selected cells and removes the selected feature's
        /// locational attributes from them, then reloads the grid. A merged cell is replaced by its
        /// owner cell, so its whole RowSpan counts. For example, an owner at row 5 with RowSpan 3
        /// adds rows 5, 6 and 7.
        /// </summary>
        private void OnRemoveLocationalAttrCoverSelectedSegment(object sender, EventArgs e) {
            var feature = GetSelectedFeature();
            // The feature must exist and be writable. A feature with a positive id must also be
            // open for correction in its project, while ids of zero or below skip that check.
            if (feature == null || feature.ReadOnly || (feature.FeatureId > 0 && !feature.Project.FeatureIDsOpenForCorrection.Contains(feature.FeatureId))) return;
            var segs = new List<SegmentInfor>();
            var addedRow = new HashSet<int>();
            foreach (DataGridViewCell dc_in in m_grid.SelectedCells) {
                DataGridViewCell dc = dc_in;
                if (dc_in is MergedCell) dc = (dc_in as MergedCell).OwnerCell;
                int row = dc.RowIndex;
                uint count = 1;
                if (dc is IMergableCell) count = (dc as IMergableCell).RowSpan;
                for (uint i = 0; i < count; i++) {
                    int rowIndex = (int)(row + i);
                    // HashSet.Add returns false for a row already collected, so a row covered by
                    // both a merged cell and a plain selected cell adds its segment only once.
                    if (!addedRow.Add(rowIndex)) continue;

                    // Header rows have no SegmentInfor tag and are skipped here.
                    if (m_grid.Rows[rowIndex].Tag is SegmentInfor seg)
                        segs.Add(seg);
                }
            }

            var model = feature.Model;
            // Nothing is removed when BeginEdit refuses the edit. The finally block ends the edit
            // and clears the flag even if the removal or the reload throws.
            if (TransactionManager.Ins.BeginEdit(Editor, model)) {
                try {
                    m_objModifiedByThisControl = true;
                    UtilFunc.RemoveLocationalAttr(feature, segs);
                    // Scroll positions are read before Reload(false) rebuilds the rows and are
                    // written back only if still in range. A saved row of 40 in a grid that now
                    // has 30 rows is left alone.
                    var firstDisplayedScrollingRowIndex = m_grid.FirstDisplayedScrollingRowIndex;
                    var firstDisplayedScrollingColumnIndex = m_grid.FirstDisplayedScrollingColumnIndex;

                    Reload(false);

                    if (2 < firstDisplayedScrollingRowIndex && firstDisplayedScrollingRowIndex < m_grid.RowCount)
                        m_grid.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                    if (0 < firstDisplayedScrollingColumnIndex && firstDisplayedScrollingColumnIndex < m_grid.ColumnCount)
                        m_grid.FirstDisplayedScrollingColumnIndex = firstDisplayedScrollingColumnIndex;
                }
                finally {
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid so that only the data rows touched by the selection stay. It keeps the
        /// selected rows when whole rows are selected, and otherwise the rows collected from the
        /// selected cells and their controllers.
        /// </summary>
        private void OnRemoveNotSelectedRows(object sender, EventArgs e) {
            m_isLockMode = true;
            m_grid.SuspendLayout();

            #region store current values and table properties
            // Counts data rows without the two heading rows. With no data rows the method returns
            // at once.
            var rowCount = m_grid.RowCount - 2;
            if (rowCount <= 0)
                return;

            var rowsToShow = new List<SegmentInfor>(rowCount);
            var valueList = new List<KeyValuePair<SegmentInfor, object>>();

            // Records each row's visibility in its SegmentInfor.Tag and pairs the segment with the
            // value of column 1. Entry k of valueList therefore belongs to grid row k + 2.
            for (var i = 2; i < m_grid.RowCount; i++) {
                var row = m_grid.Rows[i];

                var segInfor = row.Tag as SegmentInfor;
                var gridCell = row.Cells[1];
                segInfor.Tag = row.Visible;
                valueList.Add(new KeyValuePair<SegmentInfor, object>(segInfor, gridCell.Value));
            }
            #endregion

            if (m_grid.SelectedRows.Count > 0) {
                var deleteRowList = new List<int>();  //grid row index.
                if (m_grid.SelectedRows.Count > 0)
                    foreach (DataGridViewRow row in m_grid.SelectedRows)
                        deleteRowList.Add(row.Index);

                // Remove rows not in the selection.
                var rowsToHide = new SortedList<int, int>();
                if (m_grid.SelectedRows.Count > 0) {
                    foreach (DataGridViewRow row2 in m_grid.Rows) {
                        // Every data row outside the whole-row selection is marked to be dropped.
                        if (row2.Index >= 2 && !deleteRowList.Contains(row2.Index)) {
                            rowsToHide.Add(row2.Index, row2.Index);
                        }
                    }
                }

                // Removal runs from the highest index down so that earlier removals don't shift
                // later ones. With data rows 2 to 6 and rows 3 and 5 selected, entries 4, 2 and 0
                // are removed, which leaves rows 3 and 5.
                foreach (var index in rowsToHide.Keys.Reverse())
                    valueList.RemoveAt(index - 2);
            }
            else {
                var hiddenCellList = new SortedList<int, int>(); //row index
                var rowsToHide = new SortedList<int, int>();    //row index

                // For a cell whose Tag is a CellController, every cell that controller manages
                // goes through AddCellToHideList, not just the clicked cell.
                foreach (DataGridViewCell controllerCell in m_grid.SelectedCells) {
                    var controller = controllerCell.Tag as CellController;
                    if (controller != null) {
                        for (var i = 0; i < controller.CellCount; i++) {
                            var controllerCellEx = controller[i];
                            AddCellToHideList(controllerCellEx, hiddenCellList);
                        }
                    }
                    else
                        AddCellToHideList(controllerCell, hiddenCellList);
                }

                //Now remove row
                foreach (DataGridViewRow row in m_grid.Rows) {
                    // A data row is dropped when its index is not a key of hiddenCellList after
                    // the selected cells were processed.
                    if (row.Index >= 2 && !hiddenCellList.ContainsKey(row.Index)) {
                        rowsToHide.Add(row.Index, row.Index);
                    }
                }

                foreach (var index in rowsToHide.Keys.Reverse()) {
                    if (index < 2)
                        continue;
                    valueList.RemoveAt(index - 2); //First two rows contain the column and link headings, therefore the -2
                }
            }

            foreach (var va in valueList)
                rowsToShow.Add(va.Key);

            var srcRowIndex = m_grid.FirstDisplayedScrollingRowIndex;
            var colIndex = m_grid.FirstDisplayedScrollingColumnIndex;

            m_grid.SuspendLayout();
            // Setting RowCount to 2 discards all data rows, then the grid grows again to one fresh
            // row per kept segment before InitGridRow sets them up.
            m_grid.RowCount = 2;    // Keep header 2 rows only.
            m_grid.RowCount = 2 + rowsToShow.Count;
            //Reset grid row height.
            InitGridRow(rowsToShow);
            //Update selected objects             
            UpdateSelectedObjects(rowsToShow);
            NeedUpdateStatus(UpdateUIFlag.UpdateStatus);

            m_grid.ResumeLayout();
        }
        /// <summary>
        /// Returns true only when at least one object is selected, the object tool is active and
        /// every selected object is a writable QuadriFeatureItem that passes the
        /// open-for-correction check. Any other selected object makes it return false.
        /// </summary>
        public bool CanTurnDirectionOfSelectedFeature() {
            var objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            if (objs.Count == 0)
                return false;
            else if (NetworkToolIntegrator.Ins.IsObjectToolActivated) {
                foreach (var obj in objs) {
                    var feature = obj as QuadriFeatureItem;
                    if (feature == null || feature.ReadOnly)
                        return false;

                    if (feature.FeatureId > 0 && !feature.Project.FeatureIDsOpenForCorrection.Contains(feature.FeatureId))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The model comes from the first feature, so the sequence must not be empty and all
        /// features are edited in that model. BeginUpdate and EndUpdate bracket the whole loop.
        /// </summary>
        private void TurnDirection(IEnumerable<QuadriFeatureItem> features) {
            var model = features.First().Model;
            if (TransactionManager.Ins.BeginEdit(Editor, model)) {
                var featuresNeedReApply = new List<QuadriFeatureItem>();
                try {
                    m_objModifiedByThisControl = true;
                    model.BeginUpdate();
                    // The extension flag is read once and passed to each per-feature turn.
                    bool isNvdbExtension = UtilFunc.IsNvdbExtension;
                    foreach (var feature in features) {
                        UtilFunc.TurnDirection(feature, isNvdbExtension, featuresNeedReApply);
                    }
                }
                finally {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }

                // UtilFunc.TurnDirection fills featuresNeedReApply. The controllers of those
                // features reload their attributes only after the transaction has ended.
                if (featuresNeedReApply.Count > 0) {
                    foreach (var feature in featuresNeedReApply) {
                        var cntrlColumn = GetAllControllerForFeature(feature);
                        foreach (var controller in cntrlColumn)
                            controller.ReloadAttribute(null);
                    }
                }
            }
        }
        /// <summary>
        /// Turns only the selected QuadriFeatureItem objects and ignores other selected objects.
        /// Nothing happens when nothing is selected or the object tool is not active.
        /// </summary>
        public void TurnDirectionOfSelectedFeature() {
            var objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            if (objs.Count > 0) {

                if (NetworkToolIntegrator.Ins.IsObjectToolActivated) {
                    var features = objs.OfType<QuadriFeatureItem>();

                    if (!features.IsEmpty())
                        TurnDirection(features);
                }
            }
        }

        private void OnTurnLocationalDirection(object sender, EventArgs e) {
            TurnDirectionOfSelectedFeature();
        }



        /// <summary>
        /// True only when link display is switched on in the settings and the SLRS display is off.
        /// </summary>
        public bool IsIncludeLink { get { return m_settings.IncludeLink && !LinkSeqSettingManager.Instance.ShowSLRS; } }

        /// <summary>
        /// FindNeighbors already leaves out links shown in the grid, so the check for existing
        /// links is skipped.
        /// </summary>
        public void AppendNeighborRefLinks() {
            var results = FindNeighbors();
            AppendRefLinks(results, false);
        }

        /// <summary>
        /// Appends rows for the given reference links to the grid. When checkForExisting is true,
        /// links already shown are removed from the caller's list itself. The method stops if that
        /// leaves the list empty.
        /// </summary>
        public void AppendRefLinks(List<QuadriRefLink> refLinkSet, bool checkForExisting = true) {
            if (refLinkSet == null || refLinkSet.Count == 0)
                return;
            if (checkForExisting) {
                for (var i = 2; i < m_grid.RowCount; i++) {
                    var row = m_grid.Rows[i];

                    var segInfor = row.Tag as SegmentInfor;
                    refLinkSet.Remove(segInfor.RefLink);
                }
                if (refLinkSet.Count == 0)
                    return;
            }
            ResetMotherMode();

            var featureTypes = new List<QuadriFeatureTypeItem>();
            // Append mode makes ComputeSegments start from the rows already shown, so the grid is
            // rebuilt with old and new segments together.
            var rows = ComputeSegments(refLinkSet, featureTypes, true);

            //Update grid view
            UpdateGrid(rows, featureTypes);
        }

        /// <summary>
        /// Returns null when no segmentation algorithm is available. Otherwise it returns the
        /// existing rows (in append mode) followed by the segments of each reference link.
        /// refLinkSet must have at least one entry because its first link supplies the model.
        /// </summary>
        protected List<SegmentInfor> ComputeSegments(List<QuadriRefLink> refLinkSet, List<QuadriFeatureTypeItem> fTypes, bool append) {
            var alg = GetSegmentaionAlg();
            if (alg == null)
                return null;
            var addedFeatures = new Dictionary<int, int>();
            //First handle all features in grid alread added
            var rows = new List<SegmentInfor>();
            var model = refLinkSet[0].Model;

            if (append) {
                var featuretypes = model.Project.FeatureTypes;
                for (var i = 2; i < m_grid.RowCount; i++) {
                    var row = m_grid.Rows[i];

                    var segInfor = row.Tag as SegmentInfor;
                    rows.Add(segInfor);
                    // Each key of m_features is added to addedFeatures once and also serves as the
                    // index for looking up its feature type in the project. This gives fTypes one
                    // entry per type.
                    foreach (var feature in segInfor.m_features) {
                        if (!addedFeatures.ContainsKey(feature.Key)) {
                            addedFeatures.Add(feature.Key, feature.Key);
                            fTypes.Add(featuretypes[feature.Key]);
                        }
                    }
                }
            }

            var errors = new ErrorManager();

            foreach (var refLink in refLinkSet) {
                var feaures = refLink.GetAllFeatures();
                // The overload fills the algorithm for this link. Links that produce no segments
                // add no rows and are not added to m_objects.
                ComputeSegments(refLink, null, feaures, alg, fTypes, addedFeatures, errors);
                var segInfors = alg.GetResult();
                if (segInfors == null || segInfors.Length == 0)
                    continue;

                rows.AddRange(segInfors);
                m_objects.AddItem(refLink);
            }
            // Errors from all links are collected and written to the user log once, at the end.
            errors.Dump(UserLog);
            return rows;
        }

        /// <summary>
        /// Returns reference links that connect to the links in the grid, each listed once and none
        /// already shown. The first pass records every link in the grid so the search can't return
        /// them.
        /// </summary>
        protected List<QuadriRefLink> FindNeighbors() {
            var results = new List<QuadriRefLink>();
            var addedRefLinks = new HashSet<QuadriRefLink>();
            for (var i = 2; i < m_grid.RowCount; i++) {
                var row = m_grid.Rows[i];
                var segInfor = row.Tag as SegmentInfor;
                if (!addedRefLinks.Contains(segInfor.RefLink))
                    addedRefLinks.Add(segInfor.RefLink);
            }

            for (var i = 2; i < m_grid.RowCount;) {
                var row = m_grid.Rows[i];

                var segInfor = row.Tag as SegmentInfor;
                var linkCell = row.Cells[m_linkSeqColIndex];

                // A merged link cell spans RowSpan rows of one link, and the search range becomes
                // the smallest RelFrom to the largest RelTo over those rows. Rows covering 0 to
                // 0.3 and 0.3 to 0.7 give 0 to 0.7. The inner loop leaves i at the first row after
                // the span.
                if (linkCell is IMergableCell) {
                    var portOwner = segInfor.RefLink;
                    var min = segInfor.RelFrom;
                    var max = segInfor.RelTo;
                    var end = row.Index + (linkCell as IMergableCell).RowSpan;
                    for (++i; i < end; ++i) {
                        row = m_grid.Rows[i];
                        segInfor = row.Tag as SegmentInfor;
                        min = System.Math.Min(min, segInfor.RelFrom);
                        max = System.Math.Max(max, segInfor.RelTo);
                    }
                    FindNeighbors(portOwner, min, max, results, addedRefLinks);
                }
                else {
                    FindNeighbors(segInfor.RefLink, segInfor.RelFrom, segInfor.RelTo, results, addedRefLinks);
                    ++i;
                }
            }
            return results;
        }

        /// <summary>
        /// Keeps the ports of mainRefLink whose Location lies in from..to, both ends included, and
        /// follows them in order of location. With a range of 0.2 to 0.6 and ports at 0, 0.5 and 1,
        /// only the port at 0.5 is followed.
        /// </summary>
        protected void FindNeighbors(QuadriRefLink mainRefLink, double from, double to, List<QuadriRefLink> result, HashSet<QuadriRefLink> addedRefLinks) {
            var ports = mainRefLink.Ports;

            var neighborsPorts = new List<QuadriPort>(ports.Count);
            for (var i = 0; i < ports.Count; ++i) {
                var port = ports.GetItem(i);
                var loc = port.Location;
                if (loc < from || loc > to)
                    continue;

                neighborsPorts.Add(port);
            }

            neighborsPorts.Sort(delegate (QuadriPort left, QuadriPort right) {
                return Comparer<double>.Default.Compare(left.Location, right.Location);
            });

            foreach (var port in neighborsPorts)
                FindConnectedRefLink(mainRefLink, port, result, addedRefLinks);
        }

        /// <summary>
        /// The shared set removes duplicates, and result keeps the order in which links were first
        /// found.
        /// </summary>
        protected void AddRefLinkToList(QuadriRefLink refLinkToAdd, List<QuadriRefLink> result, HashSet<QuadriRefLink> addedRefLinks) {
            if (!addedRefLinks.Contains(refLinkToAdd)) {
                addedRefLinks.Add(refLinkToAdd);
                result.Add(refLinkToAdd);
            }
        }

        /// <summary>
        /// Follows a port one step. A port connected to a RefNode port adds that port's reference
        /// link directly. A port connected to a Node adds every other reference link that attaches
        /// to the node through a RefNode port. Other port types and unconnected ports add nothing.
        /// </summary>
        protected void FindConnectedRefLink(QuadriRefLink portOwner, QuadriPort port,
            List<QuadriRefLink> result, HashSet<QuadriRefLink> addedRefLinks) {
            var connectedPort = port.ConnectedPort;
            if (connectedPort == null)
                return;

            switch (connectedPort.PortType) {
                case QuadriPortType.RefNode:
                    AddRefLinkToList((QuadriRefLink)connectedPort.NetElement, result, addedRefLinks);
                    return;
                case QuadriPortType.Node:
                    break;
                default:
                    return;
            }

            var node = connectedPort.NetElement;
            var ports = node.Ports;
            for (var i = 0; i < ports.Count; ++i) {
                var pt = ports.GetItem(i);
                connectedPort = pt.ConnectedPort;
                // Skips unconnected ports, non-reference-link ports, and the link that owns the
                // starting port, compared by NetElementId.
                if (connectedPort == null || connectedPort.PortType != QuadriPortType.RefNode
                   || connectedPort.NetElement.NetElementId == portOwner.NetElementId)
                    continue;

                AddRefLinkToList((QuadriRefLink)connectedPort.NetElement, result, addedRefLinks);
            }
        }
        #region Load file
        // Find all range extent to split link and section 
        // store extents 
        private void GetLineExtent(QuadriBaseLocationalAttributeSet locSet, Dictionary<QuadriRefLink, List<QuadriLineExtentAttribute>> extentByRefLink) {
            // List extents are searched recursively, Line extents are grouped by their reference
            // link, and other extent types are ignored.
            for (var j = 0; j < locSet.Count; ++j) {
                var attr = locSet.GetLocationalAttributeAt(j);
                var type = attr.LocationalAttributeType.ExtentType;
                if (type == QuadriExtentType.List) {
                    GetLineExtent((attr as QuadriListExtentAttribute).List, extentByRefLink);
                }
                else if (type == QuadriExtentType.Line) {
                    var extent = attr as QuadriLineExtentAttribute;
                    var refLink = extent.RefLink;
                    List<QuadriLineExtentAttribute> result = null;
                    if (!extentByRefLink.TryGetValue(refLink, out result)) {
                        result = new List<QuadriLineExtentAttribute>();
                        extentByRefLink.Add(refLink, result);
                    }

                    result.Add(extent);
                }
            }
        }

        /// <summary>
        /// Turns the line extents of the current feature versions into one route of forward
        /// sections and loads it into the grid. Features with a VersionEndDate are skipped, and
        /// nothing happens when no line extents are found.
        /// </summary>
        public void LoadRouteFromFeatureSet(QuadriFeatureSet featureSet, bool append) {
            var extentByRefLink = new Dictionary<QuadriRefLink, List<QuadriLineExtentAttribute>>();
            for (var i = 0; i < featureSet.Count; ++i) {
                var feature = featureSet.GetItemFromIndex(i);
                if (feature.VersionEndDate != null)
                    continue;
                var locSet = feature.LocationalAttributes;
                GetLineExtent(locSet, extentByRefLink);
            }

            if (extentByRefLink.Count == 0)
                return;

            // The feature at index 0 is used as the marker for every extent, so segments only tell
            // covered from uncovered.
            var refFeature = featureSet.GetItemFromIndex(0);
            var alg = new SegmentationAlgorithm(null);
            var resLoc = new List<QuadriLocationRefLinkSection>();
            foreach (var kvp in extentByRefLink) {
                alg.SetRefLink(kvp.Key);
                foreach (var ext in kvp.Value) {
                    //First split the link,
                    alg.Add(ext.Start, ext.End, refFeature, null);
                }
                //Now handle the split result
                var sequences = alg.GetResult();
                if (sequences.Length == 0)
                    continue;

                // Runs of consecutive covered segments become one section from the first RelFrom
                // to the last RelTo. Segments covering 0 to 0.2 (empty), 0.2 to 0.5, 0.5 to 0.8
                // and 0.8 to 1 (empty) give a single section from 0.2 to 0.8.
                var end = sequences.Length - 1;
                for (var i = 0; i <= end;) {
                    var seg = sequences[i];
                    if (seg.m_features.Count == 0) {
                        ++i;
                        continue;
                    }

                    var tmp = seg;
                    for (++i; i <= end; ++i) {
                        var seg2 = sequences[i];
                        if (seg2.m_features.Count == 0)
                            break;

                        tmp = seg2;
                    }

                    var qrls = new QuadriLocationRefLinkSection();
                    qrls.NetElementId = kvp.Key.NetElementId;
                    qrls.Direction = QuadriDirection.Forwards;
                    qrls.StartPosition = seg.RelFrom;
                    qrls.EndPosition = tmp.RelTo;
                    qrls.Exclude = false;
                    resLoc.Add(qrls);
                    // Steps past the empty segment that ended the run, or past the end of the
                    // array.
                    ++i;
                }
            }

            var createRouteResult = CreateRouteOnNetworkInteractionResult.CreateSectionSet(resLoc);
            //Now add all sections and set to stretch
            LoadFromRoute(featureSet.Model, createRouteResult, append);
        }
        #endregion

        /// <summary>
        /// Puts features to historical for the chosen grid segments and feature types. Nothing
        /// happens when no objects are loaded, and link display mode is required. BeginUpdate and
        /// EndUpdate bracket the change even if it throws.
        /// </summary>
        public void PutFeatureToHistoricalByLinkSegment(bool useSelection = true) {
            if (m_objects == null)
                return;

            if (!m_settings.IncludeLink) {
                VnMessageBox.Show(Properties.Resources.NeedInShowLinkMode);
                return;
            }

            var model = m_objects.Model;
            try {
                model.BeginUpdate();

                var historical = new Historical();
                var featureSet = model.Project.GetEmptyFeatureSet();

                var segs = new List<SegmentInfor>();
                var featureTypes = new HashSet<int>();
                if (useSelection) {
                    var datarows = new HashSet<int>();
                    foreach (DataGridViewCell dc in m_grid.SelectedCells) {
                        // Each grid row gives its segment only once, however many of its cells are
                        // selected.
                        if (!datarows.Add(dc.RowIndex))
                            continue;

                        var row = dc.OwningRow;
                        var segInfor = row.Tag as SegmentInfor;
                        segs.Add(segInfor);

                        var controller = GetController(dc) as FeatureCellController;
                        if (controller != null && controller.Feature != null)
                            featureTypes.Add(controller.Feature.FeatureTypeId);
                    }
                }
                else {
                    // Without a selection, every included feature type in the settings and every
                    // data row are used.
                    foreach (var dc in m_settings.FeatureSettingList) {
                        if (dc.Value.IsIncluded)
                            featureTypes.Add(dc.Key);
                    }
                    for (var i = 2; i < m_grid.RowCount; ++i) {
                        var row = m_grid.Rows[i];
                        var segInfor = row.Tag as SegmentInfor;
                        segs.Add(segInfor);
                    }
                }
                historical.PutHistorical(featureSet, segs, featureTypes);
            }
            finally {
                model.EndUpdate();
            }
        }

        /// <summary>
        /// Acts only when exactly one object is selected, and runs the move inside a transaction.
        /// The selection maps each object to its segments keyed by grid row index. The result is
        /// true when a point extent moved.
        /// </summary>
        protected bool PointExtJumpToLinkPosition(bool toStart) {
            var features = new Dictionary<IObjectItem, Dictionary<int, SegmentInfor>>();
            GetSelectedObjects(features, false);

            if (features.Count != 1)
                return false;
            bool found = false;
            var model = (QuadriModel)features.First().Key.Model;
            if (TransactionManager.Ins.BeginEdit(Editor, model)) {
                try {
                    m_objModifiedByThisControl = true;

                    model.BeginUpdate();
                    foreach (var kvp in features) {
                        var feature = kvp.Key as QuadriFeatureItem;
                        if (feature == null)
                            continue;
                        var locSet = feature.LocationalAttributes;
                        found |= PointExtJumpToLinkPosition(toStart, kvp.Value, locSet);
                    }
                }
                finally {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }
            }

            return found;
        }

        /// <summary>
        /// Moves the first Point extent found to the start or end of the link part of the first
        /// selected segment. Extents inside List attributes are searched first in attribute order,
        /// and the method returns as soon as one moves. Link display mode is required.
        /// </summary>
        protected bool PointExtJumpToLinkPosition(bool toStart,
            Dictionary<int, SegmentInfor> segs, QuadriBaseLocationalAttributeSet locSet) {
            if (!m_settings.IncludeLink)
                return false;

            for (var j = 0; j < locSet.Count; ++j) {
                var attr = locSet.GetLocationalAttributeAt(j);
                var type = attr.LocationalAttributeType.ExtentType;
                if (type == QuadriExtentType.List) {
                    var found = PointExtJumpToLinkPosition(toStart, segs, (attr as QuadriListExtentAttribute).List);
                    if (found)
                        return found;
                }
                else if (type == QuadriExtentType.Point) {
                    var pointExt = attr as QuadriPointExtentAttribute;
                    var seg = segs.First().Value;
                    var postition = 0.0;
                    // Without a link part, the start falls back to 0.0 and the end to 1.0.
                    if (toStart) {
                        if (seg.RefLinkPart != null)
                            postition = seg.RefLinkPart.StartPort.Location;
                        else
                            postition = 0.0;
                    }
                    else {
                        if (seg.RefLinkPart != null) {
                            postition = seg.RefLinkPart.EndPort.Location;
                            // When the point already sits at the end of this part and short of
                            // 1.0, and the next grid row is on the same link, it goes on to that
                            // row's part end. A point at 0.4 on part 0.2 to 0.4, with the next
                            // part 0.4 to 0.7, moves to 0.7.
                            if (postition == pointExt.Location && postition < 1.0) {
                                var index = segs.First().Key;
                                if (index < m_grid.RowCount - 1) {
                                    var nextRow = m_grid.Rows[index + 1];
                                    var nextSeg = nextRow.Tag as SegmentInfor;
                                    if (nextSeg != null && nextSeg.RefLinkPart != null
                                       && seg.RefLink.Equals(nextSeg.RefLink))
                                        postition = nextSeg.RefLinkPart.EndPort.Location;
                                }
                            }
                        }
                        else
                            postition = 1.0;
                    }

                    // Only a real change of location counts as found. After the first Point extent
                    // the loop stops either way.
                    if (postition != pointExt.Location) {
                        pointExt.Location = postition;
                        return true;
                    }

                    break;
                }
            }
            return false;
        }
    }
}
