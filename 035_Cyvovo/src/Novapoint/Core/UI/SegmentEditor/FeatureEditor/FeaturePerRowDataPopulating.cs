/*
 * Lays out a feature table that gives every feature its own row, grouped under a merged
 * feature-type cell. InitColumn builds the two title rows and the fixed columns. LoadFSet turns
 * the feature set into one FeatureRowInfor per feature, keyed by type, and counts the grid rows
 * they need. ShowInTable then writes those rows from row 2 down, and Sort reorders each type's
 * rows by an attribute column and redraws.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public class FeaturePerRowDataPopulating : IndexedByFeatureTypeDataPopulating
    {
        public static FeaturePerRowDataPopulating Ins = new FeaturePerRowDataPopulating();

        /// <summary>
        /// Row 0 holds titles and row 1 the per-column headers, so both rows must already exist.
        /// The type and name titles are merged over both rows because those columns have no
        /// second-level header.
        /// </summary>
        public override void InitColumn(FeatureControl featureCtrl, Grid.DataGridViewEx table, FeatureColumnCollection columns, ColumnWidthCacheForFeatureControl widths, bool showSLRS)
        {
            // The fixed part is type, name, from-station and to-station (4 columns) when stations
            // are shown, otherwise type and name (2); the base InitColumn call at the end handles
            // the rest.
            table.ColumnCount = showSLRS ? 4 : 2;
            DataGridViewRow titleRow = table.Rows[0];
            DataGridViewRow header = table.Rows[1];
            DataGridViewColumn ftColumn = table.Columns[0];
            ftColumn.HeaderText = ftColumn.Index.ToString();
            ftColumn.ReadOnly = true;
            titleRow.Cells[ftColumn.Index].Value = Properties.Resources.FeatureTypeNameCol;
            table.MergeCell(ftColumn.Index, 0, ftColumn.Index, 1);
            DataGridViewColumn nameColumn = table.Columns[1];
            nameColumn.HeaderText = nameColumn.Index.ToString();
            nameColumn.Width = widths.FeatureNameColWidth;
            titleRow.Cells[nameColumn.Index].Value = Properties.Resources.FeatureNameCol;
            table.MergeCell(nameColumn.Index, 0, nameColumn.Index, 1);

            if (showSLRS)
            {
                // The station indexes are stored on the control so ShowAttributes can find the
                // cells; here they are 2 and 3.
                featureCtrl.FromStationCol = 2;
                featureCtrl.ToStationCol = featureCtrl.FromStationCol + 1;
                DataGridViewColumn fromStColumn = table.Columns[featureCtrl.FromStationCol];
                fromStColumn.HeaderText = featureCtrl.FromStationCol.ToString();
                fromStColumn.Width = widths.FromStationColWidth;
                fromStColumn.ReadOnly = true;
                fromStColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                fromStColumn.DefaultCellStyle.Format = "N3";    // 3 decimal point format
                DataGridViewColumn toStationCol = table.Columns[featureCtrl.ToStationCol];
                toStationCol.HeaderText = featureCtrl.ToStationCol.ToString();
                toStationCol.Width = widths.ToStationColWidth;
                toStationCol.ReadOnly = true;
                toStationCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                toStationCol.DefaultCellStyle.Format = "N3";       // 3 decimal point format

                DataGridViewCell fromToStCell = titleRow.Cells[fromStColumn.Index];
                fromToStCell.Value = Properties.Resources.ChainageValues;
                // One chainage title spans both station columns in row 0, while row 1 keeps
                // separate From and To labels.
                table.MergeCell(fromStColumn.Index, 0, toStationCol.Index, 0);

                DataGridViewCell fromStCell = header.Cells[featureCtrl.FromStationCol];
                fromStCell.Value = Properties.Resources.FromStation;

                DataGridViewCell toStCell = header.Cells[featureCtrl.ToStationCol];
                toStCell.Value = Properties.Resources.ToStation;
            }
            else
            {
                // -1 marks that there are no station columns; ShowAttributes reads these indexes
                // only when IsShowSLRS is set.
                featureCtrl.FromStationCol = -1;
                featureCtrl.ToStationCol = -1;
            }

            base.InitColumn(featureCtrl, table, columns, widths, showSLRS);
            // Freezing column 1 also keeps column 0 fixed, so type and name stay visible while the
            // attribute columns scroll.
            table.Columns[1].Frozen = true;
        }
        /// <summary>
        /// Rebuilds m_rows and m_rowCount from scratch; a null set leaves both empty.
        /// </summary>
        public override void LoadFSet(FeatureControl featureCtrl, QuadriFeatureSet fSet, FeatureColumnCollection columns, bool showSLRS)
        {
            m_rows.Clear();
            m_rowCount = 0;

            if (fSet == null) return;

            // The flag is raised first because the one-argument UpdateExternalPropertyIndexer in
            // the base does nothing unless it is set.
            m_rebuildExternalPropIndexer = true;
            UpdateExternalPropertyIndexer(fSet, featureCtrl.ChainageValue);

            for (int i = 0; i < fSet.Count; i++)
            {
                QuadriFeatureItem feature = fSet.GetItemFromIndex(i);
                QuadriFeatureTypeItem ftItem = feature.FeatureType;
                List<FeatureRowInfor> rowDesc;
                if (!m_rows.TryGetValue(ftItem, out rowDesc))
                {
                    rowDesc = new List<FeatureRowInfor>();
                    m_rows.Add(ftItem, rowDesc);
                }
                // A single feature is added, so the row keeps its external property features; they
                // are dropped only when a second feature is merged in.
                FeatureRowInfor newRowInfo = new FeatureRowInfor(GetExternalProperties(feature));
                newRowInfo.AddFeature(feature);
                rowDesc.Add(newRowInfo);

                // Each entry needs 1 row, plus one per external property feature when stations are
                // shown. For example, three features where one has two external features need 5
                // rows with showSLRS and 3 without.
                m_rowCount += newRowInfo.GetNumberOfRow(showSLRS);
            }
        }
        /// <summary>
        /// Rows are only indexed, never added, so the table must already hold at least 2 + RowCount
        /// rows.
        /// </summary>
        public override void ShowInTable(FeatureControl featureCtrl, Grid.DataGridViewEx table, bool checkForExistingController = false)
        {
            UpdateExternalPropertyIndexer(featureCtrl.ChainageValue);

            // Data starts below rows 0 and 1; row 1 is passed on because its cells carry the
            // attribute header controllers.
            int curRow = 2;
            DataGridViewRow atRow = table.Rows[1];
            m_alignmentCache = new AlignmentCache();
            foreach (KeyValuePair<QuadriFeatureTypeItem, List<FeatureRowInfor>> kv in m_rows)
            {
                int ftRow = curRow;
                List<FeatureRowInfor> featureList = kv.Value;
                foreach (FeatureRowInfor row in featureList)
                {
                    // ShowFeature advances curRow past the feature row and past any external
                    // property rows it writes.
                    ShowFeature(featureCtrl, table, row, atRow, ref curRow, checkForExistingController);
                }
                // merge feature type column
                int lastRow = curRow - 1;
                DataGridViewCell ftCell = table[0, ftRow];
                ftCell.Value = kv.Key.Name;
                ftCell.Tag = kv.Key;
                // For example, a type whose rows start at 2 and whose two single-row features
                // leave curRow at 4 gets its cell merged over rows 2 to 3. The Tag lets
                // InsertFeature find the block again.
                table.MergeCell(0, ftRow, 0, lastRow);
            }
            m_alignmentCache = null;
        }
        /// <summary>
        /// Returns true only when an attribute column was sorted and the table redrawn; the type
        /// and name columns are not sortable here.
        /// </summary>
        public override bool Sort(DataGridViewColumn column, FeatureControl featureCtrl, Grid.DataGridViewEx table, SortOrder direction)
        {
            if (m_rows.Count == 0) return false;

            if (column.Index == 0)      // feature type column
            {
                return false;
            }
            else if (column.Index == 1)    // feature name column
            {
                return false;
            }
            // attribute
            else
            {
                // Station columns also reach this branch. Their header has no attribute
                // controller, so the order stays unchanged, but the table is still redrawn.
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
