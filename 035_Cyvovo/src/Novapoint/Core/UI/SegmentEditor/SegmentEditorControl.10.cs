/*
 * Edits the features and reference link parts shown in the segment editor grid, then brings the
 * grid back in line with the model. The grid uses row 0 for feature-type headers, row 1 for
 * attribute headers, columns 1 to m_maxLinkCol for link rows, and feature columns after those.
 * Each change is made inside a TransactionManager edit, a model BeginUpdate/EndUpdate pair, or
 * both. While it runs, m_objModifiedByThisControl is set to true and is reset in a finally block.
 * Availability checks such as CanSplitKmReference and CanPutFeatureToHistorical pair with the
 * action methods and repeat the same selection rules.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.UI;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;

using System.Windows.Forms.VisualStyles;
using Cyvovo.Core.Math;
using System.ComponentModel;

using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using log4net;
using Cyvovo.Novapoint.Core.Modeler.TopologyNetwork;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;
using Cyvovo.Beldalio.Core.UI.Grid;
using Cyvovo.Beldalio.Core.UI.SegmentEditor.Utils;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl : UserControl
    {
        /// <summary>
        /// Delete selected vertion from item
        /// </summary>
        public void DeleteFeatureVersionFromSelection()
        {
            QuadriFeatureItem item = GetSelectedFeature();
            if (item == null)
                return;
            // A feature with a single version is left alone, so this never removes the last
            // version.
            if (item.NumberOfFeatureVersions > 1)
            {
                QuadriModel model = item.Model;
                if (TransactionManager.Ins.BeginEdit(Editor, model))
                {
                    try
                    {
                        // The flag stays set only while the model is being changed and is cleared
                        // in finally, even if an edit throws.
                        m_objModifiedByThisControl = true;
                        item.RemoveCurrentFeatureVersion();
                        // After the current version is dropped, the end date is cleared so the
                        // version now shown reads as open-ended.
                        item.VersionEndDate = null;
                        // Only the first selected cell is used to find the feature's column group
                        // to refresh.
                        RefreshFeatureCells(m_grid.SelectedCells[0], item);
                        // Choosing the item again with Replace makes the selection pick up the
                        // version that is now current.
                        SelectManager.Instance.ItemChosen(item, ItemCombinationMethod.Replace);

                    }
                    finally
                    {
                        TransactionManager.Ins.EndEdit(Editor, model);
                        m_objModifiedByThisControl = false;
                    }
                }
            }
        }

        public List<FeatureCellController> GetAllControllerForFeature(QuadriFeatureItem f)
        {
            // Returns null, not an empty list, when the settings give no attribute types for the
            // feature type.
            var attributeTypes = m_settings.ValidateAndSort(f.FeatureType);
            if (attributeTypes.Count == 0)
                return null;
            List<FeatureCellController> ret = new List<FeatureCellController>(attributeTypes.Count);
            foreach (var item in attributeTypes)
            {
                // The cell id combines the feature and the attribute type. Attributes that have no
                // controller, or whose controller is not a FeatureCellController, are left out of
                // the result.
                ulong cellId = FeatureAttributeHeaderCellController.GetCellFeatureId(f, item);
                CellController c;
                if (m_featureAttr2Controller.TryGetValue(cellId, out c))
                {
                    FeatureCellController fc = c as FeatureCellController;
                    if (fc != null)
                        ret.Add(fc);
                }
            }
            return ret;
        }
        private List<FeatureHeaderCellController> GetAllHeaderOfFeature(DataGridViewCell startingCell)
        {
            List<FeatureHeaderCellController> ret = new List<FeatureHeaderCellController>();
            // Row 0 holds the feature-type header. A merged cell there is resolved to its owner so
            // that ColSpan gives the width of the whole column group.
            DataGridViewCell firstHeaderCell = m_grid[startingCell.ColumnIndex, 0];
            if (firstHeaderCell is MergedCell)
                firstHeaderCell = ((MergedCell)firstHeaderCell).OwnerCell;
            uint numCell = (uint)((firstHeaderCell is IMergableCell) ? ((IMergableCell)firstHeaderCell).ColSpan : 1);
            // Row 1 holds one attribute header per column of the group. With ColSpan 3 starting at
            // column 5, columns 5, 6 and 7 are read.
            DataGridViewRow attrHeaderRow = m_grid.Rows[1];
            for (int i = 0; i < numCell; ++i)
            {
                DataGridViewCell cell = attrHeaderRow.Cells[firstHeaderCell.ColumnIndex + i];
                FeatureHeaderCellController ctr = HeaderCellController.GetHeaderController(cell) as FeatureHeaderCellController;
                ret.Add(ctr);
            }
            return ret;
        }

        private void RefreshFeatureCells(DataGridViewCell startingCell, QuadriFeatureItem f)
        {
            List<FeatureHeaderCellController> list = GetAllHeaderOfFeature(startingCell);
            foreach (FeatureHeaderCellController attrHeader in list)
            {
                // Each attribute header builds the cell id for this feature, and the matching
                // feature cell reloads its value from that header.
                ulong cellId = attrHeader.GetCellFeatureId(null, f);

                CellController c;
                if (m_featureAttr2Controller.TryGetValue(cellId, out c))
                {
                    FeatureCellController fc = c as FeatureCellController;
                    if (fc != null)
                        fc.ReloadAttribute(attrHeader);
                }
            }
        }

        public bool CanSplitKmReference(int sideTrackFtypeId, int sporSegTypeId)
        {
            // Mirrors the selection rules of SplitKmReference, so the command is offered only when
            // that method could find both of its cells.
            if (!IsIncludeLink)
                return false;
            List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();

            // Merged placeholder cells are ignored, so exactly two real cells must be selected:
            // one link cell and one feature cell.
            foreach (DataGridViewCell cell in m_grid.SelectedCells)
                if (!(cell is MergedCell))
                    selectedCells.Add(cell);

            if (selectedCells.Count != 2)
                return false;

            DataGridViewCell locationalCell = null, kmCell = null;
            QuadriFeatureItem sideTrackItem = null;
            foreach (DataGridViewCell cell in selectedCells)
            {
                if (cell.ColumnIndex >= 1 && cell.ColumnIndex <= m_maxLinkCol)
                    locationalCell = cell;
                else if (cell.ColumnIndex > m_maxLinkCol)
                {
                    FeatureCellController fc = GetController(cell, false) as FeatureCellController;
                    // A sideTrackFtypeId of 0 accepts a feature of any type as the km source.
                    if (fc != null && fc.Feature != null && (sideTrackFtypeId == 0 || (fc.Feature.FeatureTypeId == sideTrackFtypeId)))
                    {
                        kmCell = cell;
                        sideTrackItem = fc.Feature;
                    }
                }
            }

            if (sideTrackItem != null && locationalCell != null)
            {
                var m = sideTrackItem.Model;                
                QuadriFeatureTypeItem ft;
                // The type of the segment to split must exist in the project and be included in
                // the current settings.
                if (!m.Project.FeatureTypes.TryGetValue(sporSegTypeId, out ft))
                    return false;

                return m_settings.IsIncluded(ft);
            }
            else
                return false;
        }

        public void SplitKmReference(DateTime date, int sideTrackFtypeId, int sideTracKmAt, int sporSegTypeId, int sporSegFromKmAt, int sporSegToKmAt)
        {
            List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();

            foreach (DataGridViewCell cell in m_grid.SelectedCells)
                if (!(cell is MergedCell))
                    selectedCells.Add(cell);

            if (selectedCells.Count != 2)
                return;

            DataGridViewCell locationalCell = null, kmCell = null;
            QuadriFeatureItem sideTrackItem = null;
            foreach (DataGridViewCell cell in selectedCells)
            {
                if (cell.ColumnIndex >= 1 && cell.ColumnIndex <= m_maxLinkCol)
                {
                    locationalCell = cell;

                    // For a merged link cell, the last row it spans is used instead, so the split
                    // lands at the end of that merged range.
                    if (locationalCell is IMergableCell)
                        locationalCell = m_grid[cell.ColumnIndex, cell.RowIndex + (int)((IMergableCell)locationalCell).RowSpan - 1];
                }
                else if (cell.ColumnIndex > m_maxLinkCol)
                {
                    FeatureCellController fc = GetController(cell, false) as FeatureCellController;
                    if (fc != null && fc.Feature != null && (sideTrackFtypeId == 0 || (fc.Feature.FeatureTypeId == sideTrackFtypeId)))
                    {
                        kmCell = cell;
                        sideTrackItem = fc.Feature;
                    }
                }
            }

            double splittingKm = 0.0;
            // When either the km attribute id or the source type id is 0, the split km is read
            // from the selected cell's value. Otherwise it is read from the source feature's
            // attribute. In both cases a value that is not a double stops the split silently.
            if (sideTracKmAt == 0 || sideTrackFtypeId == 0)
            {
                var val = kmCell.Value;
                if (val != null && (val is double))
                    splittingKm = (double)val;
                else
                    return;
            }
            else
            {
                QuadriBaseAttribute att = null;
                if (!sideTrackItem.Attributes.TryGetAttribute(sideTracKmAt, out att))
                    return;

                var val = att.GetValue();
                if (val != null && (val is double))
                    splittingKm = (double)val;
                else
                    return;
            }




            SegmentInfor sporSegInfor = locationalCell.OwningRow.Tag as SegmentInfor;
            if (sporSegInfor == null)
                return;

            QuadriFeatureItem sporSegItem = null;
            double splittingAtRelFrom = 0.0, splittingAtRelTo = 1.0;



            // Walks the column groups after the link columns by stepping through each header's
            // ColSpan, looking for a group whose header type id matches sporSegTypeId.
            for (int i = m_maxLinkCol + 1; i < m_grid.ColumnCount; )
            {
                DataGridViewCell headerCell = m_grid[i, 0];

                // The row 0 header Tag is expected to be a KeyValuePair whose key is the group's
                // feature type.
                if ((((KeyValuePair<QuadriFeatureTypeItem, int>)headerCell.Tag).Key.FeatureTypeId == sporSegTypeId))
                {
                    DataGridViewCell cell = m_grid[i, locationalCell.RowIndex];
                    if (cell is MergedCell)
                        cell = ((MergedCell)cell).OwnerCell;

                    SegmentInfor si = cell.OwningRow.Tag as SegmentInfor;
                    // The relative range of the candidate runs from the RelFrom of its owner row
                    // to the RelTo of the last row it spans.
                    splittingAtRelFrom = si.RelFrom;

                    int rowSpan = 1;
                    if (cell is IMergableCell)
                        rowSpan = (int)((IMergableCell)cell).RowSpan;

                    SegmentInfor ei = m_grid.Rows[cell.RowIndex + rowSpan - 1].Tag as SegmentInfor;
                    splittingAtRelTo = ei.RelTo;

                    FeatureCellController fc = GetController(cell, false) as FeatureCellController;
                    // The first feature in the matching group that is not the source feature
                    // itself is the one to split.
                    if (fc != null && fc.Feature != null && !sideTrackItem.Equals(fc.Feature))
                    {
                        sporSegItem = fc.Feature;
                        break;
                    }
                }

                IMergableCell mergableHeader = headerCell as IMergableCell;
                i += mergableHeader != null ? (int)mergableHeader.ColSpan : 1;
            }

            if (sporSegInfor.RefLinkPart == null)
            {
                VnMessageBox.Show(Resources.NoRefLinkPart, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (sporSegItem == null)
            {
                VnMessageBox.Show(Resources.CannotFindSporsegment2Split, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (sporSegItem.ReadOnly)
            {
                VnMessageBox.Show(Resources.SporsegmentIsReadonly, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The split point is the RelTo of the chosen link row. It must lie strictly inside the
            // candidate's range. With a range of 0.2 to 0.8, 0.5 passes, while 0.2 or 0.8 returns
            // without any message.
            double splittingRelativePosition = sporSegInfor.RelTo;
            if (splittingRelativePosition <= splittingAtRelFrom || splittingRelativePosition >= splittingAtRelTo)
                return;

            var sporSegItemModel = sporSegItem.Model;

            try
            {

                // All model changes below are grouped between BeginUpdate and the EndUpdate in
                // finally.
                sporSegItemModel.BeginUpdate();


                QuadriFeatureSet emptySet = sporSegItemModel.Project.GetEmptyFeatureSet();
                // The copy becomes the second part of the split and starts on the given date. The
                // original keeps the first part.
                QuadriFeatureItem copyOfsporSegItem = emptySet.CreateFeatureCopy(sporSegItem);
                copyOfsporSegItem.VersionStartDate = date;

                QuadriAttributeSet attrSet = sporSegItem.Attributes;
                QuadriBaseAttribute toKmAtt;
                // The original's to-km attribute is created if missing and set to the split km.
                // The copy's from-km attribute is handled the same way below, so both parts meet
                // at the same km.
                if (!attrSet.TryGetAttribute(sporSegToKmAt, out toKmAtt))
                    toKmAtt = attrSet.CreateNewAttribute(sporSegToKmAt);

                toKmAtt.SetValue(splittingKm);

                QuadriBaseLocationalAttribute relocatedLoc = UtilFunc.RelocateLocation(sporSegItem, sporSegInfor.RefLink.NetElementId, splittingRelativePosition, true);
                attrSet = copyOfsporSegItem.Attributes;
                QuadriBaseAttribute fromKmAtt;
                if (!attrSet.TryGetAttribute(sporSegFromKmAt, out fromKmAtt))
                    fromKmAtt = attrSet.CreateNewAttribute(sporSegFromKmAt);
                fromKmAtt.SetValue(splittingKm);

                QuadriLocationalAttributeSet locationalAttributes = copyOfsporSegItem.LocationalAttributes;

                QuadriLineExtentAttribute expectedObj = null;
                // The copy's first locational attribute is expected to be a list extent made of
                // line extents.
                QuadriListExtentAttribute locAtt = (locationalAttributes.GetLocationalAttributeAt(0) as QuadriListExtentAttribute);
                QuadriLocationalAttributeList locAtts = locAtt.List;
                int i = 0;
                // The index advances only when an entry is kept, because each deletion shifts the
                // following entries down. An entry is kept only if it lies on the split link's net
                // element and contains the split point strictly inside.
                while (i < locAtts.Count)
                {
                    QuadriLineExtentAttribute locAttAtPath = (locAtts.GetLocationalAttributeAt(i) as QuadriLineExtentAttribute);
                    if (locAttAtPath.RefLink.NetElementId == sporSegInfor.RefLink.NetElementId &&
                        locAttAtPath.Start < splittingRelativePosition && splittingRelativePosition < locAttAtPath.End)
                    {
                        expectedObj = locAttAtPath;
                        i++;
                    }
                    else
                    {
                        locAtts.DeleteLocationalAttributeAt(i);
                    }
                }

                // The kept extent is trimmed to begin at the split point. With an extent from 0.1
                // to 0.9 and a split at 0.5, it becomes 0.5 to 0.9.
                expectedObj.Start = splittingRelativePosition;

            }
            finally
            {
                sporSegItemModel.EndUpdate();
            }

        }

        public bool CanEditNumbering()
        {
            // Numbering can be edited only when the current attribute is an integer attribute.
            if (!IsIntAttribute())
                return false;

            return true;
        }

        public bool CanEditLocation()
        {
            return IsEditableObject();
        }

        /// <summary>
        /// The getter and the setter for lock mode are overloads that share the same name.
        /// </summary>
        public bool IsLockMode()
        {
            return m_isLockMode;
        }

        public void IsLockMode(bool v)
        {
            m_isLockMode = v;
        }

        private void PasteFeatureLocationalAttributes(bool append)
        {
            QuadriModel model;
            // The query is deferred, so FirstOrDefault, Intersect and the foreach below each run
            // the filter again over the current selection.
            var targets = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriFeatureItem>().Where(item => CanPasteFeatureLocationalAttributes(item));

            QuadriFeatureItem firstTarget = targets.FirstOrDefault();
            if (firstTarget == null)
                return;

            // The model of the first target is used for the whole update.
            model = firstTarget.Model;

            if (model == null)
                return;

            if (CopyFromFeatures != null &&
                CopyFromFeatures.All(item => item.IsAlive))
            {
                // Nothing is pasted if any target is itself one of the copied source features.
                bool referenceCounterIncluded = targets.Intersect(CopyFromFeatures).Any();
                if (referenceCounterIncluded)
                    return;

                model.BeginUpdate();
                try
                {
                    foreach (QuadriFeatureItem item in targets)
                    {
                        // append chooses whether the source locations are added to the target's
                        // locational attributes or copied over them.
                        bool hasChanged = append ? Cyvovo.Beldalio.Core.UI.SegmentEditor.Utils.Utils.AppendToLocationalAttribute(CopyFromFeatures, item) : Cyvovo.Beldalio.Core.UI.SegmentEditor.Utils.Utils.CopyLocationalAttributes(CopyFromFeatures, item);
                        // Network-derived attributes and associations are rebuilt only for targets
                        // whose locations actually changed.
                        if (hasChanged)
                        {
                            NetworkCreator.SetAttributesFromNetwork(item, m_ReferenceFeatureTypeId);
                            NetworkCreator.CreateAssociations(item);
                        }
                    }
                }
                finally
                {
                    model.EndUpdate();
                }
            }
        }

        public bool CanPasteFeatureLocationalAttributes()
        {
            if (CopyFromFeatures == null)
                return false;

            // Every copied source feature must still be alive for paste to be offered.
            bool sourceAlive = CopyFromFeatures.All(item => item.IsAlive);
            if (!sourceAlive)
                return false;


            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            if (selection.Count == 0)
                return false;

            // Objects that are not features are filtered out before the check, so a selection with
            // no features at all yields true from All.
            return selection.AllObjectItems.OfType<QuadriFeatureItem>().All(CanPasteFeatureLocationalAttributes);
        }

        public bool CanCopyFeatureLocationalAttributes()
        {
            ReadOnlySelectionSet selection = SelectManager.Instance.CurrentSelection;
            if (selection.Count == 0)
                return false;

            bool allfeatureitems = selection.AllObjectItems.All(item => item is QuadriFeatureItem);

            return allfeatureitems;
        }

        private bool CanPasteFeatureLocationalAttributes(QuadriFeatureItem item)
        {
            // Features of the reference feature type and read-only features never receive pasted
            // locations.
            if (m_ReferenceFeatureTypeId == item.FeatureTypeId)
            {
                return false;
            }
            if (item.ReadOnly)
            {
                return false;
            }
            // New or altered features accept a paste. Other features accept it only while their id
            // is open for correction.
            if (QuadriItemServerState.New == item.FeatureState || item.FeatureState == QuadriItemServerState.Altered)
                return true;

            if (item.Model.Project.FeatureIDsOpenForCorrection.Contains(item.FeatureId))
                return true;

            return false;
        }



        private DateTime? GetCaptureDate(QuadriCurveSet curveSet)
        {

            // Only the first curve is examined. It returns that shape's first capture date when
            // set, otherwise the curve's Date. An empty set gives null.
            for (int i = 0; i < curveSet.Count; i++)
            {
                var shape = curveSet.GetCurveAt(i).ShapeAttributes;
                DateTime? captureDate = shape.FirstCaptureDate;
                if (captureDate.HasValue)
                    return shape.FirstCaptureDate;

                return curveSet.GetCurveAt(i).Date;
            }
            return null;
        }

        public bool CanPutFeatureToHistorical()
        {
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            if (objs.Count == 0)
                return false;

            // With the network edit tool, every selected object must be a reference link part that
            // is not read-only. If its net element id is above 0, its (net element id, part
            // number) pair must also be open for correction.
            if (NetworkToolIntegrator.Ins.IsNetworkEditToolActivated)
            {
                foreach (var it in objs)
                {
                    var o = it as QuadriRefLinkPart;
                    if (o != null && !((o.IsReadOnly || (o.RefLink.NetElementId > 0 && (o.Project.RefLinkPartIDsOpenForCorrection == null || !o.Project.RefLinkPartIDsOpenForCorrection.Contains(new Tuple<int,int>(o.RefLink.NetElementId, o.RefLinkPartNumber)))))))
                    {

                    }
                    else
                        return false;
                }

                return true;
            }
            else if (NetworkToolIntegrator.Ins.IsObjectToolActivated)
            {
                foreach (var it in objs)
                {
                    var o = it as QuadriFeatureItem;
                    if (!(o != null && !o.ReadOnly) || (o.FeatureId > 0 && (o.Project.FeatureIDsOpenForCorrection == null || !o.Project.FeatureIDsOpenForCorrection.Contains(o.FeatureId))))
                        return false;
                }
                return true;
            }

            return false;
        }

        public void PutFeatureToHistorical()
        {
            // Without a current date there is no end date to set, so nothing happens.
            var date = NetworkToolIntegrator.Ins.CurrentDate;
            if (!date.HasValue)
                return;

            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            if (objs.Count > 0)
            {
                // The object tool is checked first. The active tool decides whether features or
                // link parts are ended.
                if (NetworkToolIntegrator.Ins.IsObjectToolActivated)
                {
                    var features = objs.OfType<QuadriFeatureItem>();
                    if (!features.IsEmpty())
                        PutFeatureToHistorical(features, date.Value);
                }
                else if (NetworkToolIntegrator.Ins.IsNetworkEditToolActivated)
                {
                    var links = objs.OfType<QuadriRefLinkPart>();
                    if (!links.IsEmpty())
                        PutLinkToHistorical(links, date.Value);
                }

            }
        }



        private void PutFeatureToHistorical(IEnumerable<QuadriFeatureItem> features, DateTime startDate)
        {
            // The model of the first feature is used for all of them.
            var model = features.First().Model;

            if (TransactionManager.Ins.BeginEdit(Editor, model))
            {
                try
                {
                    m_objModifiedByThisControl = true;
                    model.BeginUpdate();
                    foreach (QuadriFeatureItem f in features)
                    {
                        if (f.ReadOnly)
                            continue;


                        // A version that starts on or after the new end date is skipped, since
                        // ending it there would leave it no span.
                        if (f.VersionStartDate >= startDate)
                            continue;

                        f.VersionEndDate = startDate;
                    }
                }
                finally
                {
                    // EndUpdate runs before EndEdit, so the update closes inside the transaction.
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }
                // The scroll position is saved before Reload and restored afterwards, so the view
                // stays where the user was.
                int currentFirstScolIndex = m_grid.FirstDisplayedScrollingColumnIndex;
                int currentFirstScrollRow = m_grid.FirstDisplayedScrollingRowIndex;
                Reload(false);
                m_grid.FirstDisplayedScrollingColumnIndex = currentFirstScolIndex;
                m_grid.FirstDisplayedScrollingRowIndex = currentFirstScrollRow;
            }
        }

        private void PutLinkToHistorical(IEnumerable<QuadriRefLinkPart> refLinkParts, DateTime startDate)
        {
            var model = refLinkParts.First().Model;

            if (TransactionManager.Ins.BeginEdit(Editor, model))
            {
                try
                {
                    m_objModifiedByThisControl = true;
                    model.BeginUpdate();
                    foreach (QuadriRefLinkPart f in refLinkParts)
                    {
                        if (f.IsReadOnly)
                            continue;


                        // Link parts starting on or after the date are skipped, as for features.
                        if (f.StartDate >= startDate)
                            continue;

                        f.EndDate = startDate;
                    }
                }
                finally
                {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }
                int currentFirstScolIndex = m_grid.FirstDisplayedScrollingColumnIndex;
                int currentFirstScrollRow = m_grid.FirstDisplayedScrollingRowIndex;
                Reload(false);
                // The grid may have fewer columns or rows after the reload, so each index is
                // restored only if it is still in range.
                if (currentFirstScolIndex < m_grid.ColumnCount)
                    m_grid.FirstDisplayedScrollingColumnIndex = currentFirstScolIndex;
                if (currentFirstScrollRow < m_grid.RowCount)
                    m_grid.FirstDisplayedScrollingRowIndex = currentFirstScrollRow;
            }
        }

        private void OnRemoveAllLocatonalAttributeOfSelectedFeature(object sender, EventArgs e)
        {
            QuadriFeatureItem item = GetSelectedFeature();

            // Only features that are not read-only, and that are either new (id 0 or less) or open
            // for correction, can be cleared.
            if (item == null || item.ReadOnly || (item.FeatureId > 0 && !item.Project.FeatureIDsOpenForCorrection.Contains(item.FeatureId)))
                return;

            QuadriModel model = item.Model;
            if (TransactionManager.Ins.BeginEdit(Editor, model))
            {
                try
                {
                    m_objModifiedByThisControl = true;
                    QuadriLocationalAttributeSet sets = item.LocationalAttributes;
                    // Element 0 is deleted by its id until the set is empty, since each deletion
                    // shifts the remaining entries.
                    while (sets.Count > 0)
                        sets.DeleteLocationalAttribute(sets.GetLocationalAttributeAt(0).GetId());
                    // The grid reloads inside the transaction, before EndEdit and before the flag
                    // is reset.
                    Reload(false);
                }
                finally
                {
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }
            }
        }
    }
}
