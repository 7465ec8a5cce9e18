/*
 * Shared base for feature tables whose rows are grouped by feature type. m_rows maps each feature
 * type to its ordered list of FeatureRowInfor entries, and m_rowCount holds how many grid rows
 * they need; subclasses fill both in LoadFSet. ShowFeature and ShowAttributes write one entry into
 * grid rows, using the attribute controllers on header row 1. SortByAttrType reorders each type's
 * list in place, and InsertFeature adds one feature to both the model and the already drawn grid.
 * UpdateExternalPropertyIndexer rebuilds the external property index from every feature in m_rows.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public abstract class IndexedByFeatureTypeDataPopulating : FeatureControlDataPopulating
    {
        /// <summary>
        /// Counts grid rows, which can exceed the number of entries when external property features
        /// are shown as extra rows.
        /// </summary>
        public override int RowCount { get => m_rowCount; }
        protected QuadriBaseAttribute GetAttribute(int id, FeatureRowInfor row, out QuadriFeatureItem psetFeature)
        {
            // A row is judged by its first feature only, which is also the feature the row
            // displays.
            return GetAttribute(id, row.Features[0], out psetFeature);
        }
        protected override void UpdateExternalPropertyIndexer(double chainageValue)
        {
            // Skips the work when there is no indexer or when the flag raised by a fresh load has
            // already been cleared, so repeated redraws reuse the same index.
            if (m_externalPropIndexer == null || !m_rebuildExternalPropIndexer) return;

            IExternalPropertiesIndexerDataProvider dataProvider = m_externalPropIndexer.CreateDataProvider();
            // Maps each FeatureTypeId to the FeatureIds seen for it, covering every feature in
            // every row, including all members of a merged row.
            Dictionary<int, List<int>> ftIndex = new Dictionary<int, List<int>>();
            foreach (var kv in m_rows)
            {
                foreach (var item in kv.Value)
                {
                    foreach (QuadriFeatureItem feature in item.Features)
                    {
                        dataProvider.AddFeature(feature);
                        List<int> lfIds;
                        if (!ftIndex.TryGetValue(feature.FeatureTypeId, out lfIds))
                        {
                            lfIds = new List<int>();
                            ftIndex.Add(feature.FeatureTypeId, lfIds);
                        }
                        lfIds.Add(feature.FeatureId);
                    }
                }
            }
            m_externalPropIndexer.SetFeatureTypeIds(ftIndex);
            m_externalPropIndexer.SetPointExtent(chainageValue);
            m_externalPropIndexer.Build(dataProvider);
            // The flag is cleared only after Build returns, so a build that throws leaves it set
            // and the next call tries again.
            m_rebuildExternalPropIndexer = false;
        }

        protected void SortByAttrType(DataGridViewColumn column, FeatureControl featureCtrl, Grid.DataGridViewEx table, SortOrder direction)
        {
            // Row 1 is the header row, and its cell Tag carries the column's attribute type.
            // Columns without such a controller, such as station columns, leave the order as it
            // is.
            DataGridViewCell cell = table[column.Index, 1];
            Controller.FeatureAttributeHeaderCellController ctrl = cell.Tag as Controller.FeatureAttributeHeaderCellController;
            if (ctrl == null) return;
            QuadriAttributeType attType = ctrl.AttrType;
            foreach (var pair in m_rows)
            {
                // Each type's list is sorted on its own, and the order of types in m_rows is left
                // unchanged. List.Sort is not stable, so rows with equal values may swap.
                pair.Value.Sort(delegate (FeatureRowInfor l, FeatureRowInfor r) {
                    QuadriFeatureItem psetFeature;
                    QuadriBaseAttribute lAttr = GetAttribute(attType.Id, l, out psetFeature);
                    QuadriBaseAttribute rAttr = GetAttribute(attType.Id, r, out psetFeature);
                    // Rows without a value come first when ascending and last otherwise, and two
                    // missing values compare equal. Any direction other than Ascending,
                    // SortOrder.None included, is treated as descending.
                    if (lAttr == null)
                    {
                        if (rAttr == null) return 0;
                        else return direction == SortOrder.Ascending ? -1 : 1;
                    }
                    else if (rAttr == null) return direction == SortOrder.Ascending ? 1 : -1;
                    else return direction == SortOrder.Ascending ? QuadriAttributeComparer.Default.Compare(lAttr, rAttr) : QuadriAttributeComparer.Default.Compare(rAttr, lAttr);
                });
            }
        }

        /// <summary>
        /// Adds one feature to the model and to the grid without a full redraw. Its row count uses
        /// the control's current station setting.
        /// </summary>
        public override void InsertFeature(FeatureControl featureCtrl, Grid.DataGridViewEx table, QuadriFeatureItem childFeature)
        {
            List<FeatureRowInfor> rowDesc;
            QuadriFeatureTypeItem ftItem = childFeature.FeatureType;
            if (!m_rows.TryGetValue(ftItem, out rowDesc))
            {
                rowDesc = new List<FeatureRowInfor>();
                m_rows.Add(ftItem, rowDesc);
            }
            FeatureRowInfor newRowInfo = new FeatureRowInfor(GetExternalProperties(childFeature));
            newRowInfo.AddFeature(childFeature);
            rowDesc.Add(newRowInfo);

            m_rowCount += newRowInfo.GetNumberOfRow(featureCtrl.IsShowSLRS);

            table.SuspendLayout();

            int atRow = 2;
            int ftRow = -1;
            // Walks the type blocks in column 0, jumping by each merged cell's row span. For
            // example, with type A on rows 2-4 (span 3) and B on rows 5-6, inserting a B feature
            // checks row 2, jumps to 5, matches, and sets atRow to 7, just below B's block.
            for (int i = 2; i < table.RowCount;)
            {
                DataGridViewCell ftCell = table[0, i];
                int ftRowSpan = 1;
                Grid.IMergableCell ftMergableCell = ftCell as Grid.IMergableCell;
                if (ftMergableCell != null) ftRowSpan = (int) ftMergableCell.RowSpan;
                QuadriFeatureTypeItem ftType = ftCell.Tag as QuadriFeatureTypeItem;
                // Every visited column-0 cell is expected to carry its QuadriFeatureTypeItem in
                // Tag, as ShowInTable sets it.
                if (ftType.FeatureTypeId == ftItem.FeatureTypeId)
                {
                    ftRow = i;
                    atRow = i = i + ftRowSpan;
                    break;
                }
                i += ftRowSpan;
            }
            // When no block matches, atRow stays 2 and the row is inserted above all existing
            // blocks.
            table.Rows.Insert(atRow, 1);
            DataGridViewRow atDataRow = table.Rows[1];
            // ShowFeature leaves atRow one past the last row it wrote.
            ShowFeature(featureCtrl, table, newRowInfo, atDataRow, ref atRow, false);
            if (ftRow >= 0) table.MergeCell(0, ftRow, 0, atRow);
            else
            {
                DataGridViewCell ftNameCell = table[0, atRow];
                ftNameCell.Value = ftItem.Name;
                ftNameCell.Tag = ftItem;
            }
            table.ResumeLayout();
        }

        /// <summary>
        /// Writes one entry starting at rowIndex and advances rowIndex past every row used: the
        /// main row and, with stations shown, one row per external property feature. The name cell
        /// in column 1 is then merged down over all of them.
        /// </summary>
        protected virtual void ShowFeature(FeatureControl featureCtrl, Grid.DataGridViewEx table, FeatureRowInfor rowInfo, DataGridViewRow atRow, ref int rowIndex, bool checkForExistingController)
        {
            DataGridViewRow row = table.Rows[rowIndex++];
            QuadriFeatureItem feature = rowInfo.Features[0];
            row.Tag = rowInfo;
            DataGridViewCell cell = row.Cells[1];
            Controller.FeatureNameCellController featureNameCtrl = null;
            // When reuse is requested and the cell already carries a name controller, only its
            // value is reset; otherwise a new controller is created and attached to the cell.
            if (checkForExistingController) featureNameCtrl = cell.Tag as Controller.FeatureNameCellController;
            if (featureNameCtrl == null)
            {
                featureNameCtrl = new Controller.FeatureNameCellController(feature);
                featureNameCtrl.InitCell(cell);
            }
            else featureNameCtrl.ResetCellValue();
            // feature in history uses the historical font
            if (feature.VersionEndDate != null)
                cell.Style.Font = featureCtrl.GetHistoricalFont();

            ShowAttributes(featureCtrl, table, feature, atRow, row, checkForExistingController);

            // Extra rows are written only for entries that still hold external features, matching
            // GetNumberOfRow(true), so rowIndex ends where the counted rows predicted.
            if (featureCtrl.IsShowSLRS && rowInfo.ExternalPropFeatures != null)
            {
                for (int i = 0; i < rowInfo.ExternalPropFeatures.Count; i++)
                {
                    QuadriFeatureItem externalPropFeature = rowInfo.ExternalPropFeatures.GetItem(i);
                    DataGridViewRow exFtRow = table.Rows[rowIndex++];
                    exFtRow.DefaultCellStyle.BackColor = ExternalPropertiColor;
                    // These rows carry the external feature in Tag rather than a FeatureRowInfor,
                    // so ShowAttributes attaches no multi-feature plugin to them.
                    exFtRow.Tag = externalPropFeature;
                    ShowAttributes(featureCtrl, table, externalPropFeature, atRow, exFtRow, checkForExistingController);
                }
                // merge feature name
                table.MergeCell(cell.ColumnIndex, row.Index, cell.ColumnIndex, rowIndex - 1);
            }
        }

        /// <summary>
        /// Fills the station cells and every attribute column of one grid row from a feature. The
        /// controllers on header row atRow tell it which attribute type each column holds. Every
        /// column from BeginAttrCol onward must have such a header controller, because atCtrl is
        /// used without a null check.
        /// </summary>
        protected virtual void ShowAttributes(FeatureControl featureCtrl, Grid.DataGridViewEx table, QuadriFeatureItem feature, DataGridViewRow atRow, DataGridViewRow row, bool checkForExistingController)
        {
            FeatureRowInfor rowInfo = row.Tag as FeatureRowInfor;
            QuadriAttributeSet attributes = feature.Attributes;
            QuadriAttributeTypeSet featTypeAttrTypes = feature.FeatureType.AttributeTypes;
            // The ids of the attribute types defined on the feature's type decide whether a column
            // belongs to this feature.
            HashSet<int> featTypeAttrTypeIds = new HashSet<int>();
            for (int i = 0; i < featTypeAttrTypes.Count; i++)
            {
                featTypeAttrTypeIds.Add(featTypeAttrTypes[i].Id);
            }
            if (featureCtrl.IsShowSLRS)
            {
                // Station cells are filled only when the feature has a line extent. The alignment
                // comes from m_alignmentCache, which ShowInTable sets for the length of a redraw.
                QuadriLineExtentAttribute fromToExt = UtilFunc.FindLineExtent(feature, null, -1d);
                if (fromToExt != null)
                {
                    QuadriRefLink refLink = fromToExt.RefLink;
                    AlignmentWraper alg = AlignmentCache.GetAlignment(refLink, m_alignmentCache);
                    DataGridViewCell fromStCell = row.Cells[featureCtrl.FromStationCol];
                    Controller.FeatureStartStationCellController startStCtrl = new Controller.FeatureStartStationCellController(feature, alg, fromToExt);
                    startStCtrl.InitCell(fromStCell);
                    DataGridViewCell toStCell = row.Cells[featureCtrl.ToStationCol];
                    Controller.FeatureEndStationCellController endStCtrl = new Controller.FeatureEndStationCellController(feature, alg, fromToExt);
                    endStCtrl.InitCell(toStCell);
                }
            }
            for (int c = featureCtrl.BeginAttrCol; c < table.ColumnCount; c++)
            {
                DataGridViewCell atCell = atRow.Cells[c];
                Controller.FeatureAttributeHeaderCellController atCtrl = atCell.Tag as Controller.FeatureAttributeHeaderCellController;
                DataGridViewCell cell = row.Cells[c];
                // feature in history uses the historical font
                if (feature.VersionEndDate != null)
                    cell.Style.Font = featureCtrl.GetHistoricalFont();

                // Check whether attribute exist in feature type
                if (featTypeAttrTypeIds.Contains(atCtrl.AttrType.Id))
                {
                    QuadriBaseAttribute attribute = null;
                    // A failed lookup leaves attribute null, and a cell controller is still
                    // created for the cell.
                    if (!attributes.TryGetAttribute(atCtrl.AttrType.Id, out attribute)) attribute = null;
                    Controller.FeatureAttributeCellController aCtrl = null;
                    if (checkForExistingController) aCtrl = cell.Tag as Controller.FeatureAttributeCellController;
                    if (aCtrl == null)
                    {
                        aCtrl = atCtrl.CreateCellController(cell, feature, attribute) as Controller.FeatureAttributeCellController;
                        // Only data rows, whose Tag is a FeatureRowInfor, get the plugin; it
                        // receives the whole row and so every feature merged into it.
                        if (aCtrl != null && rowInfo != null)
                            aCtrl.Plugin = MultiFeatureCellControllerPlugin.Create(rowInfo);
                    }
                    else aCtrl.ResetCellValue();

                    // Without stations, external property features have no rows of their own. A
                    // value found through GetAttribute is shown in the cell instead, colored and
                    // with a tooltip naming its source feature and that feature's first extent.
                    if (attribute == null && !featureCtrl.IsShowSLRS)
                    {
                        QuadriFeatureItem psetFeature;
                        QuadriBaseAttribute attr = GetAttribute(atCtrl.AttrType.Id, feature, out psetFeature);
                        if (attr != null)
                        {
                            cell.Value = attr.GetValue();
                            cell.Style.BackColor = FeatureControlDataPopulating.ExternalPropertiColor;
                            cell.ToolTipText = string.Format(
                                Properties.Resources.PSet_Extent,
                                ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(psetFeature),
                                UtilFunc.FormatFirstExtent(psetFeature, this.m_alignmentCache));
                        }
                        else
                        {
                            // Otherwise the background is reset to the row's or the table's
                            // default, clearing any color left from an earlier draw.
                            if (row.HasDefaultCellStyle) cell.Style.BackColor = row.DefaultCellStyle.BackColor;
                            else cell.Style.BackColor = table.DefaultCellStyle.BackColor;
                        }
                    }
                }
                else     // attribute type not in feature, mark it as not valid
                {
                    // The attribute type is not part of this feature's type, so the cell is made
                    // read-only; a value can still come from GetAttribute as in the branch above.
                    cell.ReadOnly = true;
                    cell.Style.BackColor = FeatureControl.AttrNotInFeatureColor;

                    QuadriFeatureItem psetFeature;
                    QuadriBaseAttribute attr = GetAttribute(atCtrl.AttrType.Id, feature, out psetFeature);
                    if (attr != null)
                    {
                        cell.Value = attr.GetValue();
                        cell.Style.BackColor = FeatureControlDataPopulating.ExternalPropertiColor;
                        cell.ToolTipText = string.Format(
                            Properties.Resources.PSet_Extent,
                            ApplicationBase.Instance.ObjectInfoProvider.GetObjectName(psetFeature),
                            UtilFunc.FormatFirstExtent(psetFeature, this.m_alignmentCache));
                    }
                    else
                    {
                        // The value is cleared so nothing from an earlier draw stays in the cell.
                        cell.Value = null;
                        if (row.HasDefaultCellStyle) cell.Style.BackColor = row.DefaultCellStyle.BackColor;
                        else cell.Style.BackColor = table.DefaultCellStyle.BackColor;
                    }
                }
            }
        }

        /// <summary>
        /// Keyed by feature type; each list holds the entries in display order and is reordered in
        /// place by SortByAttrType.
        /// </summary>
        protected Dictionary<QuadriFeatureTypeItem, List<FeatureRowInfor>> m_rows = new Dictionary<QuadriFeatureTypeItem, List<FeatureRowInfor>>();

        /// <summary>
        /// Total grid rows needed below the two header rows; LoadFSet counts them and InsertFeature
        /// adds to them.
        /// </summary>
        protected int m_rowCount = 0;
    }
}
