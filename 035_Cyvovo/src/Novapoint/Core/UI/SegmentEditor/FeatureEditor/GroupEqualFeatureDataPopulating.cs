/*
 * Lays out a feature table in which features of one type that share the same values in the
 * collection's attribute columns collapse into a single row. InitColumn keeps only the
 * feature-type column. LoadFSet groups features first by type and then by a key built from their
 * attribute values. ShowInTable draws one row per group and labels the merged type cell with the
 * total feature count. Each group row shows its first feature's values and carries the whole group
 * in its Tag, and Sort reorders the groups by an attribute column and redraws.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Selection;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public class GroupEqualFeatureDataPopulating : IndexedByFeatureTypeDataPopulating
    {
        public static GroupEqualFeatureDataPopulating Ins = new GroupEqualFeatureDataPopulating();

        public override void InitColumn(FeatureControl featureCtrl, Grid.DataGridViewEx table, FeatureColumnCollection columns, ColumnWidthCacheForFeatureControl widths, bool showSLRS)
        {
            // This layout has no name or station columns, so the station indexes are set to -1 and
            // station cells are never touched.
            table.ColumnCount = 1;
            DataGridViewRow titleRow = table.Rows[0];
            DataGridViewRow header = table.Rows[1];
            DataGridViewColumn ftColumn = table.Columns[0];
            ftColumn.HeaderText = ftColumn.Index.ToString();
            ftColumn.ReadOnly = true;
            titleRow.Cells[ftColumn.Index].Value = "FeatureTypeName";
            table.MergeCell(ftColumn.Index, 0, ftColumn.Index, 1);

            featureCtrl.FromStationCol = -1;
            featureCtrl.ToStationCol = -1;

            base.InitColumn(featureCtrl, table, columns, widths, showSLRS);
            // Freezing column 0 keeps the type labels visible while the attribute columns scroll.
            table.Columns[0].Frozen = true;
        }
        /// <summary>
        /// Builds the grouping key by appending each attribute's string form, or _null_ when none
        /// is found, and then a '|'. For example, ids [5, 7] where 5 gives A and 7 gives nothing
        /// yield A|_null_|. With no ids, every feature gets the empty key, so all features of a
        /// type end up in one group.
        /// </summary>
        public string GetSortingKey(QuadriFeatureItem feature, List<int> attrTypeIds)
        {
            if (attrTypeIds == null || attrTypeIds.Count == 0) return string.Empty;

            QuadriAttributeSet attributes = feature.Attributes;
            StringBuilder sb = new StringBuilder();
            foreach (int id in attrTypeIds)
            {
                QuadriFeatureItem psetFeature;
                QuadriBaseAttribute attr = GetAttribute(id, feature, out psetFeature);
                if (attr == null) sb.Append("_null_");
                else sb.Append(attr);
                sb.Append('|');
            }
            return sb.ToString();
        }
        public override void LoadFSet(FeatureControl featureCtrl, QuadriFeatureSet fSet, FeatureColumnCollection columns, bool showSLRS)
        {
            m_rows.Clear();
            m_rowCount = 0;

            if (fSet == null) return;
            List<int> attrTypeIds = columns.GetAllAttrTypeIds();
            // Two-level grouping: feature type, then grouping key, then the row that collects
            // every feature with that key.
            Dictionary<QuadriFeatureTypeItem, Dictionary<string, FeatureRowInfor>> ftRows = new Dictionary<QuadriFeatureTypeItem, Dictionary<string, FeatureRowInfor>>();
            for (int i = 0; i < fSet.Count; i++)
            {
                QuadriFeatureItem feature = fSet.GetItemFromIndex(i);
                QuadriFeatureTypeItem ftItem = feature.FeatureType;
                Dictionary<string, FeatureRowInfor> rows;
                if (!ftRows.TryGetValue(ftItem, out rows))
                {
                    rows = new Dictionary<string, FeatureRowInfor>();
                    ftRows.Add(ftItem, rows);
                }
                string sortingKey = GetSortingKey(feature, attrTypeIds);
                FeatureRowInfor merger;
                if (!rows.TryGetValue(sortingKey, out merger))
                {
                    // Group rows get no external property features, so they never expand into
                    // extra grid rows.
                    merger = new FeatureRowInfor(null);
                    rows.Add(sortingKey, merger);
                }
                // The first feature added to a group is the one whose values the row displays.
                merger.AddFeature(feature);
            }
            foreach (KeyValuePair<QuadriFeatureTypeItem, Dictionary<string, FeatureRowInfor>> ftRowsKv in ftRows)
            {
                List<FeatureRowInfor> rows = new List<FeatureRowInfor>(ftRowsKv.Value.Count);
                foreach (KeyValuePair<string, FeatureRowInfor> kv in ftRowsKv.Value) rows.Add(kv.Value);
                // Each group fills exactly one grid row, so the count grows by the number of
                // groups, not by the number of features.
                m_rows[ftRowsKv.Key] = rows;
                m_rowCount += rows.Count;
            }
        }
        protected override void ShowFeature(FeatureControl featureCtrl, Grid.DataGridViewEx table, FeatureRowInfor rowInfo, DataGridViewRow atRow, ref int rowIndex, bool checkForExistingController)
        {
            // Writes a group as one row, with no name cell and no external property rows;
            // InsertFeature in the base reaches this override.
            DataGridViewRow row = table.Rows[rowIndex++];
            QuadriFeatureItem feature = rowInfo.Features[0];
            row.Tag = rowInfo;

            ShowAttributes(featureCtrl, table, feature, atRow, row, checkForExistingController);
        }
        public override void ShowInTable(FeatureControl featureCtrl, Grid.DataGridViewEx table, bool checkForExistingController = false)
        {
            UpdateExternalPropertyIndexer(featureCtrl.ChainageValue);

            int curRow = 2;
            DataGridViewRow atRow = table.Rows[1];
            m_alignmentCache = new AlignmentCache();
            foreach (KeyValuePair<QuadriFeatureTypeItem, List<FeatureRowInfor>> kv in m_rows)
            {
                int ftRow = curRow;
                List<FeatureRowInfor> featureList = kv.Value;
                int count = 0;
                foreach (FeatureRowInfor row in featureList)
                {
                    // Same layout as ShowFeature, written inline so the loop can also total the
                    // features behind each row.
                    DataGridViewRow dataRow = table.Rows[curRow++];
                    dataRow.Tag = row;
                    QuadriFeatureItem feature = row.Features[0];
                    ShowAttributes(featureCtrl, table, feature, atRow, dataRow, checkForExistingController);
                    count += row.Features.Count;
                }
                // merge feature type column
                int lastRow = curRow - 1;
                DataGridViewCell ftCell = table[0, ftRow];
                // The label counts features, not rows: groups of 2, 1 and 4 features give Name (7)
                // over three merged rows.
                ftCell.Value = string.Format("{0} ({1})", kv.Key.Name, count);
                ftCell.Tag = kv.Key;
                table.MergeCell(0, ftRow, 0, lastRow);
            }
            m_alignmentCache = null;
        }

        public override bool Sort(DataGridViewColumn column, FeatureControl featureCtrl, Grid.DataGridViewEx table, SortOrder direction)
        {
            // Only the type column is refused; any other column goes to SortByAttrType and the
            // table is redrawn.
            if (m_rows.Count == 0) return false;

            if (column.Index == 0)      // feature type column
            {
                return false;
            }
            else    // attribute
            {
                SortByAttrType(column, featureCtrl, table, direction);
                // refresh the feature table
                table.SuspendLayout();
                ShowInTable(featureCtrl, table, false);
                table.ResumeLayout();
                return true;
            }
        }
    }
}
