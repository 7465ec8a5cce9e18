using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor
{
	/// <summary>
	/// A data populator that group features with same feature type, and only one row fore each group.
	/// </summary>
	public class GroupDataPopulator : DataPopulator
	{
		/// <summary>
		/// External properties indexer is not used in this populator, hense the setter is a no-op.
		/// </summary>
		public override IExternalPropertiesIndexer ExternalPropIndexer
		{
			get { return base.ExternalPropIndexer; }
            set 
            {
            }
		}

		/// <summary>
		/// Since property set feature is not allowed in features group data populator, hense any configuration in column will not be searched.
		/// </summary>
		/// <param name="col"></param>
		/// <param name="template"></param>
		/// <param name="model"></param>
		/// <returns></returns>
		public override int FindExtentedFeatureTypeForColumn(GridColumn col, Template template, QuadriModel model)
		{
			// Property set features are not allowed here, so zero always tells callers not to
			// create one.
			return 0;
		}

        /// <summary>
        /// Some type of column should not be allow to be created.
        /// </summary>
        /// <param name="colType">The type of the column pending for creation. The result of this method depends on this parameter.</param>
        /// <returns>If the column can be created in this populator.</returns>
        protected override bool CanCreateColumn(ColumnInfo.TypeEnum colType)
        {
            // Station, reference line, side, lane and task columns are excluded because one
            // grouped row stands for many features whose values in these columns can differ.
            switch (colType)
            {
                case ColumnInfo.TypeEnum.SLRS_StartStation:
                case ColumnInfo.TypeEnum.SLRS_EndStation:
                case ColumnInfo.TypeEnum.SLRS_LinkSeqName:
                case ColumnInfo.TypeEnum.SLRS_Side:
                case ColumnInfo.TypeEnum.SLRS_Lane:

                case ColumnInfo.TypeEnum.TaskName:

                    return false;
                default:
                    return true;
            }
        }

		/// <summary>
		/// Sort data by group key(s), form rows hierarchy.
		/// </summary>
		/// <param name="rows">row data</param>
		/// <param name="table">need for locating column and its value</param>
		protected void SortData(List<RowInfor> rows, GridControl table)
		{
			// Only visible attribute type columns form the group key, so hiding a column merges
			// rows that differ only in that column.
			var cols = new List<ColumnInfo>();
			foreach (GridColumn col in ((ColumnView)table.MainView).Columns)
			{
				if (!col.Visible) continue;

				var colInfo = col.Tag as AttributeTypeColumnInfo;
				if (colInfo != null) cols.Add(colInfo);
			}

			// Rows are grouped by feature type first and then by key. Within each type, the first
			// row with a key stays in the list and later rows with the same key hang under it.
			var sorterDic =
				new Dictionary<QuadriFeatureTypeItem, Dictionary<string, RowInfor>>();
			foreach (var row in rows)
			{
				QuadriFeatureTypeItem ft = row.Feature.FeatureType;
				Dictionary<string, RowInfor> rowDic;
				if (!sorterDic.TryGetValue(ft, out rowDic))
				{
					rowDic = new Dictionary<string, RowInfor>();
					sorterDic.Add(ft, rowDic);
				}

				var key = GetSortingKey(row, cols);

				RowInfor otherRow;
				if (rowDic.TryGetValue(key, out otherRow))
					otherRow.AddRowInGroup(row);
				else
					rowDic.Add(key, row);
			}

			// The row list keeps its column descriptors; ClearData empties only the rows, unlike
			// Clear.
			m_rows.ClearData();
			foreach (var pair in sorterDic)
				m_rows.AddRange(pair.Value.Values);
		}

		/// <summary>
		/// Similar to base class but group and sort data after making data source table.
		/// </summary>
		/// <param name="featureCtrl"></param>
		/// <param name="table"></param>
		/// <param name="fSet">All features for the input selection and all features in spatial query regin.</param>
		/// <param name="widths"></param>
		/// <returns>True if the data source is made.</returns>
		protected override bool MakeDataSource(FeatureEditorControl featureCtrl,
			GridControl table, QuadriFeatureSet fSet, ColumnWidthCacheForPropertyEditFeatureControl widths)
		{
			if (base.MakeDataSource(featureCtrl, table, fSet, widths))
			{
				SortData(m_rows, table);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Make a string key for row info by searching values in given columns.
		/// </summary>
		/// <param name="rowInfo"></param>
		/// <param name="cols"></param>
		/// <returns></returns>
		protected string GetSortingKey(RowInfor rowInfo, IEnumerable<ColumnInfo> cols)
		{
			// With no key columns every row gets the empty key, so all rows of one feature type
			// fold into a single row.
			if (cols == null || cols.Count() == 0)
				return string.Empty;

			var keyBuilder = new System.Text.StringBuilder();
			foreach (var col in cols)
			{
				object value = null;
				// A missing value becomes "_null_", and "|" ends every value, so that for example
				// "a","bc" and "ab","c" give different keys.
				if (col.TryGetValue(rowInfo, ref value) && value != null)
					keyBuilder.Append(value);
				else
					keyBuilder.Append("_null_");
				keyBuilder.Append('|');
			}

			return keyBuilder.ToString();
		}

		/// <summary>
		/// Turns the groups back into a flat list of all rows and empties each group, so SortData
		/// can group again from scratch.
		/// </summary>
		private List<RowInfor> ExpandData()
		{
			var result = new List<RowInfor>();

			foreach (var row in m_rows)
			{
				result.Add(row);
				var otherRows = row.RowInGroup;
				if (otherRows != null && otherRows.Count > 0)
				{
					result.AddRange(otherRows);
					row.ClearRowInGroup();
				}
			}

			return result;
		}

		/// <summary>
		/// This method will expand rows then re-group data.
		/// </summary>
		/// <param name="featureCtrl"></param>
		/// <param name="table"></param>
		public override void RefreshData(FeatureEditorControl featureCtrl, GridControl table)
		{
			// Cached values are cleared before regrouping so the keys are built from current
			// values.
			m_rows.RefreshData();
			var expandedRows = ExpandData();
			SortData(expandedRows, table);

			table.RefreshDataSource();
		}

		public GroupDataPopulator()
		{
		}

		public static GroupDataPopulator Ins = new GroupDataPopulator();
	}
}
