/*
 * Base for classes that fill a FeatureControl's grid with feature data. InitColumn builds the
 * attribute columns under a two-row header, with a merged group-name cell in row 0 above the
 * attribute names in row 1. Subclasses implement showing, loading, sorting and inserting, while
 * the shared helpers read selections back from row tags. Attribute values come from the feature
 * itself first and otherwise from related features found through the external-properties indexer.
 * That indexer is rebuilt only while m_rebuildExternalPropIndexer is set, which RefreshAttributes
 * does before redrawing through ShowInTable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    public abstract class FeatureControlDataPopulating
    {
        static public readonly Color ExternalPropertiColor = Color.Aqua;
        public IExternalPropertiesIndexer ExternalPropIndexer
        {
            get { return m_externalPropIndexer; }
            set { m_externalPropIndexer = value; }
        }

        protected abstract void UpdateExternalPropertyIndexer(Double chainageValue);

        /// <summary>
        /// Does nothing unless an indexer exists and a rebuild was requested. Each feature is
        /// passed to a new data provider, and feature ids are grouped by feature type id. The loop
        /// runs from the last item to the first, so each id list is in reverse set order. Example:
        /// items (type 5, id 1), (type 5, id 2), (type 7, id 3) give {5: [2, 1], 7: [3]}.
        /// </summary>
        protected void UpdateExternalPropertyIndexer(QuadriFeatureSet fSet, Double chainageValue)
        {
            if (m_externalPropIndexer == null || !m_rebuildExternalPropIndexer)
                return;

            IExternalPropertiesIndexerDataProvider provider = m_externalPropIndexer.CreateDataProvider();
            Dictionary<Int32, List<Int32>> typeFeatures = new Dictionary<int, List<int>>();
            for (int i = fSet.Count - 1; i >= 0; i--)
            {
                QuadriFeatureItem feature = fSet.GetItem(i);
                provider.AddFeature(feature);

                List<Int32> fIds;
                if (!typeFeatures.TryGetValue(feature.FeatureTypeId, out fIds))
                {
                    fIds = new List<int>();
                    typeFeatures.Add(feature.FeatureTypeId, fIds);
                }
                fIds.Add(feature.FeatureId);
            }

            // The type map and the chainage extent are set on the indexer before Build consumes
            // the provider.
            m_externalPropIndexer.SetFeatureTypeIds(typeFeatures);
            m_externalPropIndexer.SetPointExtent(chainageValue);
            m_externalPropIndexer.Build(provider);

            // Clearing the flag makes later calls return early until RefreshAttributes sets it
            // again.
            m_rebuildExternalPropIndexer = false;
        }

        protected IExternalPropertiesIndexer m_externalPropIndexer = null;
        protected AlignmentCache m_alignmentCache = null;
        protected bool m_rebuildExternalPropIndexer = false;
        protected FeatureControlDataPopulating()
        {

        }

        public abstract void ShowInTable(FeatureControl featureCtrl, DataGridViewEx table, Boolean checkForExistingController = false);
        public abstract int RowCount { get; }

        /// <summary>
        /// Expects rows 0 and 1 to exist already. BeginAttrCol records the index of the first
        /// attribute column, and each column is named after its own index.
        /// </summary>
        public virtual void InitColumn(FeatureControl featureCtrl, DataGridViewEx table, FeatureColumnCollection columns, ColumnWidthCacheForFeatureControl widths, Boolean showSLRS)
        {
            DataGridViewRow groupRow = table.Rows[0];
            DataGridViewRow atTypeNameRow = table.Rows[1];

            featureCtrl.BeginAttrCol = table.ColumnCount;

            foreach (AttrGroupInfo group in columns.Columns)
            {
                int beginCol = table.ColumnCount;

                foreach (QuadriAttributeType at in group.AttrTypes)
                {
                    String atColName = table.ColumnCount.ToString();
                    FeatureAttributeHeaderCellController catcCtrl = FeatureAttributeHeaderCellController.Create(null, at, true, false);
                    // A type for which Create returns null gets no column, so the group's span
                    // covers only the columns that were created.
                    if (catcCtrl != null)
                    {
                        DataGridViewColumn col = catcCtrl.CreateColumn( atColName);
                        col.Width = widths.GetWidth(at);
                        table.Columns.Add(col);

                        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
                        atTypeNameRow.Cells[table.ColumnCount - 1] = cell;
                        catcCtrl.InitCell(cell);
                        cell.ReadOnly = true;
                    }
                }

                // MergeCell joins the row-0 cells from the group's first to its last new column
                // into one cell that shows the group name.
                int endCol = table.ColumnCount - 1;

                DataGridViewTextBoxCell groupCell = new DataGridViewTextBoxCell();
                groupRow.Cells[beginCol] = groupCell;

                groupCell.ReadOnly = true;
                groupCell.Value = group.GroupName;

                table.MergeCell(beginCol, 0, endCol, 0);
            }
           
            // With programmatic sort mode the grid does not reorder rows itself; reordering is
            // left to the Sort implementations.
            table.SetSortState(DataGridViewColumnSortMode.Programmatic );
        }

        public abstract void LoadFSet(FeatureControl featureCtrl, QuadriFeatureSet fSet, FeatureColumnCollection columns, Boolean showSLRS);

        public abstract bool Sort(DataGridViewColumn column, FeatureControl featureCtrl, DataGridViewEx table, SortOrder direction);

        /// <summary>
        /// Every selected cell adds its row's features, so a row with several selected cells
        /// contributes them several times.
        /// </summary>
        public virtual List<QuadriFeatureItem> GetSelectedFeature(DataGridViewEx table)
        {
            List<QuadriFeatureItem> selected = new List<QuadriFeatureItem>();
            foreach (DataGridViewCell cell in table.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                FeatureRowInfor info = row.Tag as FeatureRowInfor;
                if (info != null)
                    selected.AddRange(info.Features);
            }
            return selected;
        }

        /// <summary>
        /// Results are keyed by row index, so cells in the same row share one list; that list still
        /// grows once per selected cell. Rows without features are skipped.
        /// </summary>
        public virtual Dictionary<Int32, List<QuadriFeatureItem>> GetSelectedFeatureByRow(DataGridViewEx table)
        {
            Dictionary<Int32, List<QuadriFeatureItem>> selected = new Dictionary<Int32, List<QuadriFeatureItem>>();
            foreach (DataGridViewCell cell in table.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                FeatureRowInfor info = row.Tag as FeatureRowInfor;
                if (info != null && info.Features.Count > 0)
                {
                    List<QuadriFeatureItem> features;
                    if (!selected.TryGetValue(row.Index, out features))
                    {
                        features = new List<QuadriFeatureItem>();
                        selected[row.Index] = features;
                    }

                    features.AddRange(info.Features);
                }
            }
            return selected;
        }
       
        /// <summary>
        /// These rows carry a QuadriFeatureItem in Tag rather than FeatureRowInfor; handledRow
        /// makes sure each row is counted only once.
        /// </summary>
        public virtual List<QuadriFeatureItem> GetSelectedExternalPropFeatures(DataGridViewEx table)
        {
            List<QuadriFeatureItem> selected = new List<QuadriFeatureItem>();
            HashSet<Int32> handledRow = new HashSet<int>();
            foreach (DataGridViewCell cell in table.SelectedCells)
            {
                DataGridViewRow row = cell.OwningRow;
                if (!handledRow.Add(row.Index))
                    continue;

                QuadriFeatureItem fItem = row.Tag as QuadriFeatureItem;
                if (fItem != null)
                    selected.Add(fItem);
            }
            return selected;
        }

        /// <summary>
        /// Returns null when no indexer is set.
        /// </summary>
        protected QuadriFeatureSet GetExternalProperties(QuadriFeatureItem f)
        {
            return m_externalPropIndexer?.GetExternalFeatureProp(f);
        }

        /// <summary>
        /// The feature's own attribute wins. psetFeature is set only when the value comes from an
        /// external feature, and it stays null otherwise.
        /// </summary>
        protected QuadriBaseAttribute GetAttribute(Int32 id, QuadriFeatureItem f, out QuadriFeatureItem psetFeature)
        {
            psetFeature = null;

            QuadriBaseAttribute at;
            if (f.Attributes.TryGetAttribute(id, out at))
                return at;
            else if (m_externalPropIndexer != null)
            {
                QuadriFeatureSet externalFeatures = m_externalPropIndexer.GetExternalFeatureProp(f);
                return GetExternalAttribute(id, externalFeatures, out psetFeature);
            }
            return null;
        }

        /// <summary>
        /// Scans in set order, and the first external feature that holds the attribute supplies
        /// both the value and psetFeature.
        /// </summary>
        protected QuadriBaseAttribute GetExternalAttribute(Int32 atId, QuadriFeatureSet externalFeatures, out QuadriFeatureItem psetFeature)
        {
            psetFeature = null;
            if (externalFeatures != null)
            {
                QuadriBaseAttribute at = null;
                for (int i = 0; i < externalFeatures.Count; i++)
                {
                    QuadriFeatureItem pf = externalFeatures.GetItem(i);
                    if (pf.Attributes.TryGetAttribute(atId, out at))
                    {
                        psetFeature = pf;
                        return at;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The flag is set before ShowInTable so that the next UpdateExternalPropertyIndexer call
        /// rebuilds the indexer; true asks ShowInTable to check for existing controllers.
        /// </summary>
        public virtual void RefreshAttributes(FeatureControl featureCtrl, DataGridViewEx table)
        {
            m_rebuildExternalPropIndexer = true;
         
            table.SuspendLayout();
            ShowInTable(featureCtrl, table, true);
            table.ResumeLayout();
        }


        public abstract void InsertFeature(FeatureControl featureCtrl, DataGridViewEx table, QuadriFeatureItem childFeature);
    }
}
