/*
 * Creates features from cells of the segment editor grid and opens features or reference link
 * parts for new versions or correction. Grid rows 0 and 1 are header rows and the columns up to
 * m_maxLinkCol hold link data, so feature work only touches the content cells to the right and
 * below. Each content row carries a SegmentInfor tag, and each row-0 header cell carries a tag
 * pairing a feature type with an index. Creation methods first validate the selection, then wrap
 * every model change in model.BeginUpdate and EndUpdate while m_objModifiedByThisControl is set,
 * and finish by merging or refreshing cells through FinalSetupCell. Versioning and correction
 * methods branch on whether the network edit tool or the object tool is active in
 * NetworkToolIntegrator.Ins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Tool;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using SegmentTuple = System.Tuple<float, float, string, string, Cyvovo.Novapoint.Core.QuadriRefLink, Cyvovo.Novapoint.Core.QuadriRefLinkPart>;
using System.Collections;
using Cyvovo.Core.UI;

using DevExpress.XtraEditors.Controls;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.UI.Grid;
using UtilFunc = Cyvovo.Beldalio.Core.UI.SegmentEditor.UtilFunc;



namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    public partial class SegmentEditorControl
    {
        #region FeatureCreations
        /// <summary>
        /// Checks whether the selected grid cells can become one new feature and, if so, returns
        /// its feature type together with the bounds to fill. Every selected cell must lie in the
        /// content area, must hold no feature yet and must sit under a header cell with the same
        /// feature type and index; any failure returns null. The column bounds are widened to the
        /// whole span of that header cell, so selecting one column under a header spanning columns
        /// 5 to 7 gives startCol 5 and endCol 7.
        /// </summary>
        public Cyvovo.Novapoint.Core.QuadriFeatureTypeItem GetCreateFeatureFromSelection(
            /* OUT */    out int fTypeIndex,
            /* OUT */    out int startRow,
            /* OUT */    out int endRow,
            /* OUT */    out int startCol,
            /* OUT */    out int endCol,
            /* OUT */    out Cyvovo.Novapoint.Core.QuadriLocationalAttributeType locType,
            /* OUT */    out Cyvovo.Novapoint.Core.QuadriLocationalAttributeType locMemberType)
        {

            // The selection bounds start as inverted sentinels so that the first System.Math.Min and
            // System.Math.Max below replace them with real row indexes.
            startRow = Int32.MaxValue;
            endRow = Int32.MinValue;
            startCol = Int32.MaxValue;
            endCol = Int32.MinValue;
            fTypeIndex = 0;
            locType = null;
            locMemberType = null;

            // A read-only mother feature cannot receive new child features, so no feature type is
            // offered.
            if (m_motherFeature != null && m_motherFeature.ReadOnly)
            {
                return null;
            }

            // GetSelectionRange overwrites all four bounds; when the grid reports no selection
            // range, no feature can be created.
            if (!m_grid.GetSelectionRange(out startRow, out endRow, out startCol, out endCol))
                return null;

            Cyvovo.Novapoint.Core.QuadriFeatureTypeItem fType = null;
            for (int rowNum = startRow; rowNum <= endRow; ++rowNum)
            {
                DataGridViewRow row = m_grid.Rows[rowNum];
                for (int colNum = startCol; colNum <= endCol; ++colNum)
                {
                    DataGridViewCell cell = row.Cells[colNum];
                    // Rows 0 and 1 are header rows and columns up to m_maxLinkCol show link data;
                    // a single selected cell there rejects the whole selection.
                    if (cell.RowIndex < 2 || cell.ColumnIndex <= m_maxLinkCol)
                        return null; // Only Content grid can be used

                    FeatureCellController fctr = GetController(cell, false) as FeatureCellController;
                    if (fctr != null && fctr.Feature != null)
                        return null; // The cell has already a feature

                    // A merged cell stands for its owner cell, so the owner's row and column
                    // indexes are the ones used from here on.
                    if (cell is MergedCell)
                        cell = ((MergedCell)cell).OwnerCell;

                    // Get featureType, fTypeIndex from the first row
                    DataGridViewCell cell0 = m_grid.Rows[0].Cells[cell.ColumnIndex];
                    // Merged header cells keep their tag on the owner cell, so the owner is looked
                    // up before the tag is read.
                    MergedCell mc = cell0 as MergedCell;
                    if (mc != null)
                        cell0 = mc.OwnerCell;
                    // Both the feature type id and the index from this tag must match those of the
                    // first cell, as checked below.
                    KeyValuePair<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem, Int32> ftypeInfo = (KeyValuePair<Cyvovo.Novapoint.Core.QuadriFeatureTypeItem, Int32>)cell0.Tag;
                    // The first cell fixes the type, the index and the column span; later cells
                    // only have to agree with them.
                    if (fType == null)
                    {
                        fType = ftypeInfo.Key;
                        fTypeIndex = ftypeInfo.Value;
                        // Setup the value of startCol, endCol 
                        startCol = cell0.ColumnIndex;

                        IMergableCell mcell = cell0 as IMergableCell;
                        if (mcell != null)
                            endCol = startCol + (int)mcell.ColSpan - 1;
                        else
                            endCol = startCol;
                    }
                    else if (ftypeInfo.Key.FeatureTypeId != fType.FeatureTypeId ||
                             ftypeInfo.Value != fTypeIndex)
                    {
                        return null; // Considering new rule, this is not allowed anyway
                    }

                    // Setup the value of the start of row and end of row
                    startRow = System.Math.Min(startRow, cell.RowIndex);
                    endRow = System.Math.Max(endRow, cell.RowIndex);
                }
            }

            // CanCreateFeature makes the final decision and sets locType and locMemberType, which
            // CreateFeatureFromSelection needs to build the location.
            if (CanCreateFeature(fType, out locType, out locMemberType))
                return fType;

            return null;
        }

        /// <summary>
        /// Registers child under m_motherFeature when there is one and does nothing otherwise. The
        /// mother's list attribute of type m_motherAssocListType is created on first use and cached
        /// in m_motherAssocList, and each call adds one association entry pointing to child.
        /// </summary>
        private void AppendChildToMotherFeature(Cyvovo.Novapoint.Core.QuadriFeatureItem child)
        {
            if (m_motherFeature != null)
            {
                // use m_motherAssocListType
                if (m_motherAssocList == null)
                {
                    m_motherAssocList = m_motherFeature.Attributes.CreateNewAttribute(m_motherAssocListType.Id) as QuadriListAttribute;
                }
                QuadriAttributeList childList = m_motherAssocList.List;
                QuadriAssociationAttribute association = (QuadriAssociationAttribute)childList.CreateNewAttribute();
                association.AssociatedFeature = child;
            }
        }

        /// <summary>
        /// Creates one feature covering the selection accepted by GetCreateFeatureFromSelection,
        /// locates it along the reference links of the selected rows and merges its cells in the
        /// grid. When the member type differs from the location type, the location is a list extent
        /// and each reference link crossed by the selection gets its own extent; otherwise only one
        /// extent is written. Returns null when the selection is unusable or the feature type is
        /// read-only; otherwise the feature is selected and FeatureCreated is raised before it is
        /// returned.
        /// </summary>
        public Cyvovo.Novapoint.Core.QuadriFeatureItem CreateFeatureFromSelection(DateTime? startDate = null)
        {
            int startRow, endRow, startCol, endCol, fTypeIndex;
            Cyvovo.Novapoint.Core.QuadriLocationalAttributeType locType, locMemberType;
            Cyvovo.Novapoint.Core.QuadriFeatureTypeItem fType = GetCreateFeatureFromSelection(out fTypeIndex, out startRow, out endRow, out startCol, out endCol, out locType, out locMemberType);
            if (fType == null)
                return null;

            // The user is told why a read-only feature type is refused, while the other refusals
            // in GetCreateFeatureFromSelection return silently.
            if (fType.IsReadOnly)
            {
                Cyvovo.Core.UI.VnMessageBox.Show(string.Format(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.FeatureTypeIsReadOnly, fType.Name));
                return null;
            }

            Cyvovo.Novapoint.Core.QuadriModel model = fType.Model;
            Cyvovo.Novapoint.Core.QuadriProject project = model.Project;
            Cyvovo.Novapoint.Core.QuadriFeatureItem newFeature = null;
            // The finally block ends the model update and clears m_objModifiedByThisControl even
            // when creation throws, so the flag is only true while this control changes the model.
            try
            {
                model.BeginUpdate();
                m_objModifiedByThisControl = true;
                Cyvovo.Novapoint.Core.QuadriFeatureSet featureDs = project.GetEmptyFeatureSet();
                newFeature = featureDs.CreateNewFeature(fType, true);
                // Set the start date
                if (!startDate.HasValue)
                    startDate = NetworkToolIntegrator.Ins.CurrentDate;

                // An explicit startDate wins; otherwise the current date of NetworkToolIntegrator
                // is used, and when neither exists VersionStartDate is left as CreateNewFeature
                // set it.
                if (startDate.HasValue)
                    newFeature.VersionStartDate = startDate;

                AppendChildToMotherFeature(newFeature);
                Cyvovo.Novapoint.Core.QuadriLocationalAttributeSet locationSet =
                    newFeature.LocationalAttributes;

                // Retrieve the selected link and its part number
                DataGridViewRow contentRow0 = m_grid.Rows[1];
                DataGridViewRow refLinkRow = m_grid.Rows[startRow];
                // Without a separate member type the location type itself describes each extent,
                // so both ids are equal and no list is used.
                if (locMemberType == null)
                    locMemberType = locType;
                Cyvovo.Novapoint.Core.QuadriBaseLocationalAttribute newLocAttr =
                    locationSet.CreateNewLocationalAttribute(locType.Id);
                Cyvovo.Novapoint.Core.QuadriLocationalAttributeList locList = null;
                // Different ids mean the top-level attribute is a list extent whose members are
                // created one per reference link in the loop below.
                if (locType.Id != locMemberType.Id)
                {
                    Cyvovo.Novapoint.Core.QuadriListExtentAttribute extentAttr =
                        newLocAttr as Cyvovo.Novapoint.Core.QuadriListExtentAttribute;
                    locList = extentAttr.List;
                }

                // currRefLink and currRefLinkRowIndex track the link of the run of rows being
                // collected and the first grid row of that run, which is where its merged cells
                // start.
                Cyvovo.Novapoint.Core.QuadriRefLink currRefLink = null;
                int currRefLinkRowIndex = -1;
                // The extent starts inverted (start 1, end 0) so System.Math.Min and System.Math.Max collect the
                // covered part of a link. For example, rows spanning 0.2 to 0.5 and 0.5 to 0.8
                // give an extent from 0.2 to 0.8.
                double locStartExt = 1;
                double locEndExt = 0;
                for (int rowNum = startRow; rowNum <= endRow; ++rowNum)
                {
                    DataGridViewRow currRow = m_grid.Rows[rowNum];
                    SegmentInfor segInfo = currRow.Tag as SegmentInfor;

                    // Link rows, which have no RefLinkPart while IsIncludeLink is on, only
                    // separate links and never get the feature.
                    if (segInfo.RefLinkPart != null || !IsIncludeLink)
                        segInfo.SetFeature(fTypeIndex, newFeature);

                    // A change of reference link, or a link row, closes the run collected so far
                    // before a new one starts.
                    if (segInfo.RefLink != currRefLink || (segInfo.RefLinkPart == null && IsIncludeLink))
                    {
                        // For example, rows on link A from 0.0 to 0.3 and 0.3 to 0.6 followed by a
                        // row on link B from 0.0 to 0.4 write A here with extent 0.0 to 0.6, and B
                        // is written at the last row with 0.0 to 0.4.
                        if (currRefLink != null)
                        {
                            if (locList != null)
                                newLocAttr = locList.CreateNewLocationalAttribute();
                            Cyvovo.Novapoint.Core.QuadriLineExtentAttribute linExt =
                                newLocAttr as Cyvovo.Novapoint.Core.QuadriLineExtentAttribute;
                            linExt.RefLink = currRefLink;
                            linExt.Direction = QuadriDirection.Ref;
                            linExt.Start = locStartExt;
                            linExt.End = locEndExt;

                            // Merge last cells
                            currRow = m_grid.Rows[currRefLinkRowIndex];
                            locStartExt = 1;
                            locEndExt = 0;
                            // The run's cells from its first row down to the previous row are
                            // merged per column, each owner cell getting a controller bound to the
                            // new feature and built from its column header.
                            for (int colNum = startCol; colNum <= endCol; ++colNum)
                            {
                                DataGridViewCell endCell = currRow.Cells[colNum];
                                FeatureHeaderCellController hctr =
                                    HeaderCellController.GetHeaderController(endCell) as FeatureHeaderCellController;
                                object val = hctr.GetFeatureAttrValue(null, fType, 0, ref newFeature);
                                CellController curCellCtr = CreateController(null, newFeature, hctr, val);
                                endCell.Tag = curCellCtr;
                                MergeCell(colNum, currRefLinkRowIndex, colNum, (rowNum - 1), m_mergedColor);
                            }
                            FinalSetupCell(currRefLinkRowIndex, (rowNum - 1), startCol, endCol);
                            // With a single extent only the first link run is written; the loop
                            // stops here, so later rows get no feature, no extent and no merged
                            // cells.
                            if (locList == null)
                            {
                                break;
                            }
                        }

                        // After a link row no link is current, so currRefLinkRowIndex stays -1
                        // until a row with a link part starts a new run.
                        if (segInfo.RefLinkPart == null && IsIncludeLink)
                        {
                            currRefLink = null;
                            currRefLinkRowIndex = -1;
                        }
                        else
                        {
                            currRefLink = segInfo.RefLink;
                            currRefLinkRowIndex = rowNum;
                        }
                    }

                    // Every row, link rows included, widens the extent of the current run by its
                    // RelFrom and RelTo.
                    locStartExt = System.Math.Min(segInfo.RelFrom, locStartExt);
                    locEndExt = System.Math.Max(segInfo.RelTo, locEndExt);
                    // The last selected row always closes the open run, since no later row can
                    // reach the closing branch above.
                    if (rowNum == endRow)
                    {
                        if (locList != null)
                            newLocAttr = locList.CreateNewLocationalAttribute();
                        // Line extents get start and end and their cells merged; any other extent
                        // type is handled as a point extent placed at the run's start.
                        if (locMemberType.ExtentType == QuadriExtentType.LineExtent)
                        {
                            Cyvovo.Novapoint.Core.QuadriLineExtentAttribute linExt =
                                newLocAttr as Cyvovo.Novapoint.Core.QuadriLineExtentAttribute;
                            linExt.RefLink = currRefLink;
                            linExt.Direction = QuadriDirection.Ref;
                            linExt.Start = locStartExt;
                            linExt.End = locEndExt;

                            // Merge last cells
                            currRow = m_grid.Rows[currRefLinkRowIndex];
                            for (int colNum = startCol; colNum <= endCol; ++colNum)
                            {
                                DataGridViewCell endCell = currRow.Cells[colNum];
                                FeatureHeaderCellController hctr =
                                    HeaderCellController.GetHeaderController(endCell) as FeatureHeaderCellController;
                                object val = hctr.GetFeatureAttrValue(null, fType, 0, ref newFeature);
                                CellController curCellCtr = CreateController(null, newFeature, hctr, val);
                                endCell.Tag = curCellCtr;

                                MergeCell(colNum, currRefLinkRowIndex, colNum, rowNum, m_mergedColor);
                            }
                            FinalSetupCell(currRefLinkRowIndex, rowNum, startCol, endCol);
                        }
                        else
                        {
                            Cyvovo.Novapoint.Core.QuadriPointExtentAttribute pointSet =
                                newLocAttr as Cyvovo.Novapoint.Core.QuadriPointExtentAttribute;
                            pointSet.RefLink = currRefLink;
                            pointSet.Location = locStartExt;
                        }
                    }
                }

                Cyvovo.Core.Selection.SelectManager.Instance.ItemChosen(newFeature, ItemCombinationMethod.Short);

                // A RefAndNrefExtent member type triggers a full grid Reload(false) on top of the
                // merging done above.
                if (locMemberType.ExtentType == QuadriExtentType.RefAndNrefExtent)
                    Reload(false);

                if (FeatureCreated != null)
                    FeatureCreated(newFeature, null);

                return newFeature;
            }
            finally
            {
                model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
        }

        /// <summary>
        /// Creates a feature for one content cell and locates it on that row's segment. The cell
        /// must not be merged or hold a feature, its header must have index 0, the feature type
        /// must pass CanCreateFeature and the segment must be longer than 0.00001; otherwise null
        /// is returned, with a logged warning only for a read-only mother feature. The model
        /// changes run inside BeginUpdate and EndUpdate as in CreateFeatureFromSelection, and then
        /// only the cell's row is rebuilt by UpdateRow.
        /// </summary>
        protected QuadriFeatureItem CreateFeature(DataGridViewCell cell)
        {
            if (m_motherFeature != null && m_motherFeature.ReadOnly)
            {
                UserLog.WarnFormat(Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties.Resources.MotherFeatureIsReadOnly, m_motherFeature.Name);
                return null;
            }

            if (cell is MergedCell)
                return null;

            FeatureCellController fctr = GetController(cell, false) as FeatureCellController;
            if (fctr != null && fctr.Feature != null)
                return null; // The cell has already a feature

            DataGridViewRow contentRow0 = m_grid.Rows[0];
            KeyValuePair<QuadriFeatureTypeItem, Int32> typeInfo = GetFeatureType(cell);
            // Only the header column with index 0 of a feature type accepts a feature created from
            // a single cell; a higher index returns null.
            if (typeInfo.Value > 0)
            {
                return null;
            }

            Cyvovo.Novapoint.Core.QuadriLocationalAttributeType locType = null;
            Cyvovo.Novapoint.Core.QuadriLocationalAttributeType locMemberType = null;
            if (!CanCreateFeature(typeInfo.Key, out locType, out locMemberType))
                return null;

            // Setup Content content
            DataGridViewRow contentRow = cell.OwningRow;
            SegmentInfor sInfo = contentRow.Tag as SegmentInfor;

            // A segment whose RelFrom and RelTo differ by 0.00001 or less, for example 0.5 and
            // 0.500005, is too short to carry a feature.
            if (sInfo == null || System.Math.Abs(sInfo.RelTo - sInfo.RelFrom) <= 0.00001)
            {
                return null;
            }
            QuadriFeatureItem newFeature = null;
            // Model and project come from the row's reference link, not from the feature type as
            // in CreateFeatureFromSelection.
            Cyvovo.Novapoint.Core.QuadriModel model = sInfo.RefLink.Project.Model;
            Cyvovo.Novapoint.Core.QuadriProjectBase project = sInfo.RefLink.Project;
            try
            {
                model.BeginUpdate();
                m_objModifiedByThisControl = true;
                int startRow = 0;
                Cyvovo.Novapoint.Core.QuadriFeatureSet featureDs = project.GetEmptyFeatureSet();
                newFeature = featureDs.CreateNewFeature(typeInfo.Key, true);

                // Attaches newFeature to the mother feature in the same way as
                // AppendChildToMotherFeature.
                if (m_motherFeature != null)
                {
                    // use m_motherAssocListType
                    if (m_motherAssocList == null)
                    {
                        m_motherAssocList = m_motherFeature.Attributes.CreateNewAttribute(m_motherAssocListType.Id) as QuadriListAttribute;
                    }
                    QuadriAttributeList childList = m_motherAssocList.List;
                    QuadriAssociationAttribute association = (QuadriAssociationAttribute)childList.CreateNewAttribute();
                    association.AssociatedFeature = newFeature;
                }

                // ConnectToRefLink builds the location from the row's segment and the two
                // locational attribute types.
                ConnectToRefLink(newFeature, sInfo, locType, locMemberType);
                
                sInfo.SetFeature(typeInfo.Value, newFeature);
                QuadriRefLink prevRefLink = null;
                QuadriRefLinkPart prevRefLinkPart = null;
                int prevStartRow = startRow;
                // UpdateRow redraws this row alone with fresh link tracking values; the segment
                // index is the grid row minus the two header rows, so grid row 5 is segment 3.
                UpdateRow(contentRow, contentRow0, m_grid.Rows[1], sInfo, ref prevRefLink, null, null, contentRow.Index - 2, ref startRow, ref prevRefLinkPart, ref prevStartRow);
                FinalSetupCell(contentRow.Index, contentRow.Index);

                // Listeners get the clicked cell here, whereas CreateFeatureFromSelection passes
                // null.
                if (FeatureCreated != null)
                    FeatureCreated(newFeature, cell);

            }
            finally
            {
                model.EndUpdate();
                m_objModifiedByThisControl = false;
            }
            return newFeature;
        }
        #endregion

        #region Feature correction version.
        /// <summary>
        /// Returns the selected object as a feature only when exactly one object is selected; with
        /// none, several or a non-feature it returns null.
        /// </summary>
        private Cyvovo.Novapoint.Core.QuadriFeatureItem GetSelectedFeature()
        {
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, false);
            if (objs.Count == 1)
                return objs.First() as Cyvovo.Novapoint.Core.QuadriFeatureItem;

            return null;
        }

        /// <summary>
        /// Returns the selected object as a reference link part only when exactly one object is
        /// selected and it is one; otherwise null.
        /// </summary>
        private Cyvovo.Novapoint.Core.QuadriRefLinkPart GetSelectedLink()
        {
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, false);
            if (objs.Count == 1)
                return objs.First() as QuadriRefLinkPart;

            return null;
        }

        /// <summary>
        /// Tells whether a new version can be made for all selected objects under the active tool.
        /// With the network edit tool every selected object must be a writable reference link part,
        /// and with the object tool every one must be a writable feature. One object of another
        /// kind, an empty selection or neither tool being active gives false.
        /// </summary>
        public bool CanCreateNewVersionFromSelection()
        {
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);

            if (objs.Count == 0)
                return false;

            if (NetworkToolIntegrator.Ins.IsNetworkEditToolActivated)
            {
                foreach (IObjectItem obj in objs)
                {
                    QuadriRefLinkPart rp = obj as QuadriRefLinkPart;
                    if (rp != null)
                    {
                        if (rp.IsReadOnly)
                            return false;
                    }
                    else
                        return false;
                }
                return true;
            }
            else if (NetworkToolIntegrator.Ins.IsObjectToolActivated)
            {
                foreach (IObjectItem featureObj in objs)
                {
                    Cyvovo.Novapoint.Core.QuadriFeatureItem feature = featureObj as Cyvovo.Novapoint.Core.QuadriFeatureItem;
                    if (feature == null || feature.ReadOnly)
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates new versions starting at startDate for the given features inside a
        /// TransactionManager edit, and does nothing when BeginEdit refuses.
        /// UtilFunc.NewFeatureVersion gathers the new versions in newFeatures and may set
        /// relatedDs. The caller must pass at least one feature, because the model is read from the
        /// first.
        /// </summary>
        private void CreateNewFeatureVersion(IEnumerable<Cyvovo.Novapoint.Core.QuadriFeatureItem> features, DateTime startDate)
        {
            Cyvovo.Novapoint.Core.QuadriModel model = features.First().Model;
            if (TransactionManager.Ins.BeginEdit(Editor, model))
            {
                Cyvovo.Novapoint.Core.QuadriFeatureSet relatedDs = null;
                List<Cyvovo.Novapoint.Core.QuadriFeatureItem> newFeatures = new List<Cyvovo.Novapoint.Core.QuadriFeatureItem>();
                try
                {

                    // Model update and transaction are closed in finally, so a failing version
                    // does not leave the model in update mode or the edit open.
                    m_objModifiedByThisControl = true;
                    model.BeginUpdate();
                    foreach (Cyvovo.Novapoint.Core.QuadriFeatureItem feature in features)
                    {
                        UtilFunc.NewFeatureVersion(feature, false, startDate, ref relatedDs, newFeatures);
                    }
                }
                finally
                {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }

                // When relatedDs was set the grid is fully reloaded while keeping scroll position
                // and selection; otherwise only the cells of the versioned features reload their
                // attributes.
                if (relatedDs != null)
                {
                    int firstCol = m_grid.FirstDisplayedScrollingColumnIndex;
                    int firstRow = m_grid.FirstDisplayedScrollingRowIndex;
                    var selection = m_grid.SaveSelections();
                    Reload(false);
                    m_grid.FirstDisplayedScrollingColumnIndex = firstCol;
                    m_grid.FirstDisplayedScrollingRowIndex = firstRow;
                    m_grid.RestoreSelection(selection);
                }
                else if (newFeatures.Count > 0)
                {
                    // Cells are looked up through the features passed in, not through the entries
                    // of newFeatures.
                    foreach (Cyvovo.Novapoint.Core.QuadriFeatureItem feature in features)
                    {
                        List<FeatureCellController> fcCtrs = GetAllControllerForFeature(feature);
                        foreach (FeatureCellController fcCtr in fcCtrs)
                            fcCtr.ReloadAttribute(null);
                    }
                    FinalSetupCell(-1, -1);
                }
            }
        }

        /// <summary>
        /// Creates a version of each given reference link part starting at startDate and opens the
        /// new parts for correction. Read-only parts and parts that already start on or after
        /// startDate are skipped, so a new version always starts after the part it copies. As in
        /// CreateNewFeatureVersion, nothing happens when BeginEdit refuses, and at least one part
        /// must be passed.
        /// </summary>
        private void CreateNewLinkVersion(IEnumerable<QuadriRefLinkPart> refLinkParts, DateTime startDate)
        {
            QuadriModel model = refLinkParts.First().Model;
            if (TransactionManager.Ins.BeginEdit(Editor, model))
            {
                List<Tuple<int, int>> openedLinkParts = new List<Tuple<int, int>>();
                try
                {
                    m_objModifiedByThisControl = true;
                    model.BeginUpdate();
                    foreach (QuadriRefLinkPart refLinkPart in refLinkParts)
                    {
                        if (refLinkPart.IsReadOnly)
                            continue;

                        if (refLinkPart.StartDate >= startDate)
                            continue;

                        var refLink = refLinkPart.RefLink;
                        var refLinkPartSet = refLink.GetRefLinkParts();
                        var newPart = refLinkPartSet.CreateVersion(refLinkPart.RefLinkPartNumber, startDate);

                        // Only links with a positive NetElementId are recorded; the open list
                        // identifies each part by element id and new part number.
                        if (refLink.NetElementId > 0)
                            openedLinkParts.Add(new Tuple<int, int>(refLink.NetElementId, newPart.RefLinkPartNumber));
                    }
                }
                finally
                {
                    model.EndUpdate();
                    TransactionManager.Ins.EndEdit(Editor, model);
                    m_objModifiedByThisControl = false;
                }

                // Unlike CreateNewFeatureVersion, the grid is always reloaded here, and only the
                // scroll position is kept, not the selection.
                int firstCol = m_grid.FirstDisplayedScrollingColumnIndex;
                int firstRow = m_grid.FirstDisplayedScrollingRowIndex;

                Reload(false);
                m_grid.FirstDisplayedScrollingColumnIndex = firstCol;
                m_grid.FirstDisplayedScrollingRowIndex = firstRow;

                ((Cyvovo.Novapoint.Core.QuadriProjectBase)model.Project).RefLinkPartIDsOpenForCorrection = openedLinkParts; // Open temporal for edit.
            }
        }

        /// <summary>
        /// Uses the current date of NetworkToolIntegrator as the start of the new versions and does
        /// nothing without one. The object tool versions the selected features and the network edit
        /// tool the selected link parts; other selected objects are ignored, and when none match,
        /// no call is made.
        /// </summary>
        public void CreateNewFeatureVersionFromSelection()
        {
            DateTime? cdate = NetworkToolIntegrator.Ins.CurrentDate;
            if (cdate == null)
                return;
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            if (objs.Count > 0)
            {
                if (NetworkToolIntegrator.Ins.IsObjectToolActivated)
                {
                    IEnumerable<Cyvovo.Novapoint.Core.QuadriFeatureItem> features = objs.OfType<Cyvovo.Novapoint.Core.QuadriFeatureItem>();
                    if (!features.IsEmpty())
                        CreateNewFeatureVersion(features, cdate.Value);
                }
                else if (NetworkToolIntegrator.Ins.IsNetworkEditToolActivated)
                {
                    IEnumerable<QuadriRefLinkPart> links = objs.OfType<QuadriRefLinkPart>();
                    if (!links.IsEmpty())
                        CreateNewLinkVersion(links, cdate.Value);
                }
            }
        }

        /// <summary>
        /// Correction accepts exactly the selections that versioning accepts.
        /// </summary>
        public bool CanCorrectVersionFromSelection()
        {
            return CanCreateNewVersionFromSelection();
        }

        /// <summary>
        /// Exactly one selected object, and it must be a writable reference link part.
        /// </summary>
        public bool CanCorrectVersionLinkFromSelection()
        {
            Cyvovo.Novapoint.Core.QuadriRefLinkPart link = GetSelectedLink();
            return link != null && !link.IsReadOnly;
        }

        /// <summary>
        /// Opens every writable feature shown in the content cells for correction. Features are
        /// collected from the feature cell controllers of all rows from 2 and columns from
        /// m_maxLinkCol on. Each writable one adds its id to m_featureOpenForEdit, which is not
        /// cleared first, and the ids become the project's FeatureIDsOpenForCorrection. The project
        /// is taken from the first writable feature, so with none no project is updated, but
        /// FinalSetupCell(-1, -1) still runs.
        /// </summary>
        public void CorrectVersionForAllFeature()
        {
            Dictionary<Cyvovo.Core.Model.IObjectItem, Dictionary<int, SegmentInfor>> segInforByFeature = new Dictionary<IObjectItem, Dictionary<int, SegmentInfor>>();

            for (int row = 2; row < m_grid.RowCount; ++row)
            {
                SegmentInfor segInfor = (SegmentInfor)m_grid.Rows[row].Tag;
                for (int col = m_maxLinkCol; col < m_grid.ColumnCount; ++col)
                {
                    DataGridViewCell cell = m_grid[col, row];
                    FeatureCellController ctr = GetController(cell, false) as FeatureCellController;
                    if (ctr == null)
                    {
                        continue;
                    }
                    if (ctr != null && ctr.Feature != null)
                    {
                        Dictionary<int, SegmentInfor> segInfors = null;
                        // A feature spanning several rows gets one entry, with its rows keyed by
                        // grid row index.
                        if (!segInforByFeature.TryGetValue(ctr.Feature, out segInfors))
                        {
                            segInfors = new Dictionary<int, SegmentInfor>();
                            segInforByFeature.Add(ctr.Feature, segInfors);
                        }
                        if (!segInfors.ContainsKey(cell.RowIndex))
                            segInfors.Add(cell.RowIndex, segInfor);
                    }
                }
            }

            List<int> featureIDs = new List<int>();
            QuadriProjectBase project = null;
            foreach (KeyValuePair<Cyvovo.Core.Model.IObjectItem, Dictionary<int, SegmentInfor>> kv in segInforByFeature)
            {
                Cyvovo.Novapoint.Core.QuadriFeatureItem feature = kv.Key as Cyvovo.Novapoint.Core.QuadriFeatureItem;

                if (feature != null && !feature.ReadOnly)
                {
                    featureIDs.Add(feature.FeatureId);
                    m_featureOpenForEdit.Add(feature.FeatureId);
                    if (project == null)
                        project = feature.Project;
                }
            }

            if (project != null)
                project.FeatureIDsOpenForCorrection = featureIDs;
            FinalSetupCell(-1, -1);
        }

        /// <summary>
        /// Opens every writable reference link part shown in the grid for correction by adding its
        /// element id and part number to m_linkOpenForEdit, which is not cleared first. Rows
        /// without SegmentInfor, reference link or link part are skipped. Unlike
        /// CorrectLinkVersionFromSelection, no project receives the list here.
        /// </summary>
        public void CorrectVersionForAllLink()
        {
            Dictionary<IObjectItem, Dictionary<int, SegmentInfor>> segInforByLink = new Dictionary<IObjectItem, Dictionary<int, SegmentInfor>>();

            for (int row = 2; row < m_grid.RowCount; ++row)
            {
                SegmentInfor segInfor = (SegmentInfor)m_grid.Rows[row].Tag;
                if (segInfor == null || segInfor.RefLink == null || segInfor.RefLinkPart == null)
                    continue;

                // The cell just right of the link columns only supplies the row index used as the
                // key.
                DataGridViewCell cell = m_grid[m_maxLinkCol + 1, row];
                Dictionary<int, SegmentInfor> segInfors = null;
                if (!segInforByLink.TryGetValue(segInfor.RefLinkPart, out segInfors))
                {
                    segInfors = new Dictionary<int, SegmentInfor>();
                    segInforByLink.Add(segInfor.RefLinkPart, segInfors);
                }
                if (!segInfors.ContainsKey(cell.RowIndex))
                    segInfors.Add(cell.RowIndex, segInfor);
            }

            foreach (KeyValuePair<IObjectItem, Dictionary<int, SegmentInfor>> kv in segInforByLink)
            {
                QuadriRefLinkPart refLinkPart = kv.Key as QuadriRefLinkPart;
                if (refLinkPart != null && !refLinkPart.IsReadOnly)
                {
                    m_linkOpenForEdit.Add(new Tuple<int, int>(refLinkPart.RefLink.NetElementId, refLinkPart.RefLinkPartNumber));
                }
            }
            FinalSetupCell(-1, -1);
        }

        /// <summary>
        /// Replaces the contents of m_linkOpenForEdit with the writable reference link parts in the
        /// selection and gives it to their project as RefLinkPartIDsOpenForCorrection. Without a
        /// current date nothing changes at all; when no writable part is selected the list is left
        /// empty and no project is updated.
        /// </summary>
        public void CorrectLinkVersionFromSelection()
        {
            if (!NetworkToolIntegrator.Ins.CurrentDate.HasValue)
                return;
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            m_linkOpenForEdit.Clear();
            QuadriProjectBase project = null;
            foreach (IObjectItem obj in objs)
            {
                QuadriRefLinkPart refLinkPart = obj as QuadriRefLinkPart;
                if (refLinkPart == null || refLinkPart.IsReadOnly)
                    continue;

                m_linkOpenForEdit.Add(new Tuple<int, int>(refLinkPart.RefLink.NetElementId, refLinkPart.RefLinkPartNumber));
                if (project == null)
                    project = refLinkPart.Project;
            }

            if (project != null)
            {
                // The project receives m_linkOpenForEdit itself, not a separate list as in
                // CorrectFeatureVersionFromSelection.
                project.RefLinkPartIDsOpenForCorrection = m_linkOpenForEdit;
                FinalSetupCell(-1, -1);
            }
        }

        /// <summary>
        /// Replaces the contents of m_featureOpenForEdit with the ids of the writable selected
        /// features and hands a separate list of the same ids to their project. It needs a current
        /// date; non-features and read-only features are skipped, and when none are left no project
        /// is updated.
        /// </summary>
        public void CorrectFeatureVersionFromSelection()
        {
            if (!NetworkToolIntegrator.Ins.CurrentDate.HasValue)
                return;
            HashSet<IObjectItem> objs = new HashSet<IObjectItem>();
            GetSelectedObjects(objs, true);
            List<int> featureIDs = new List<int>();
            QuadriProjectBase project = null;
            m_featureOpenForEdit.Clear();
            foreach (IObjectItem obj in objs)
            {
                Cyvovo.Novapoint.Core.QuadriFeatureItem feature = obj as Cyvovo.Novapoint.Core.QuadriFeatureItem;
                if (feature == null || feature.ReadOnly)
                    continue;

                featureIDs.Add(feature.FeatureId);
                m_featureOpenForEdit.Add(feature.FeatureId);
                // The project of the first writable feature receives the ids of all of them.
                if (project == null)
                    project = feature.Project;
            }

            if (project != null)
            {
                project.FeatureIDsOpenForCorrection = featureIDs;
                FinalSetupCell(-1, -1);
            }
        }

        /// <summary>
        /// Allows deleting a version only for one selected writable feature whose type does not use
        /// simple versioning and that has more than one version. Even then the feature must be in
        /// state TempInserted or Inserted and a current date must exist; every other case returns
        /// false.
        /// </summary>
        public bool CanDeleteVersionFromSelection()
        {
            Cyvovo.Novapoint.Core.QuadriFeatureItem feature = GetSelectedFeature();

            if (!(feature != null
                && !feature.ReadOnly
                && !feature.FeatureType.IsSimpleVersionOn
                && feature.NumberOfFeatureVersions > 1))
                return false;

            else if (feature.FeatureState == QuadriItemServerState.TempInserted
                || feature.FeatureState == QuadriItemServerState.Inserted)
                return NetworkToolIntegrator.Ins.CurrentDate.HasValue;

            else return false;
        }
        #endregion
    }
}
