/*
 * Remembers column widths and sort state of a DevExpress banded feature grid so they can be
 * reapplied when the grid is rebuilt. Save stores attribute column widths per feature catalogue in
 * the inherited dictionary, other column widths per column type, and the view's sort columns with
 * their group count. RestoreWidth is then called per column and RestoreSort once per grid; until
 * Save has stored a value, widths fall back to -1 and are left untouched.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.PropertyEditor.FeatureEditor;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;
using Cyvovo.Beldalio.Core.UI.PropertyEditor.FeatureEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// The cache to save/restore the column width and sort-information of property editor that view the
    /// properties of selected features.
    /// </summary>
    public class ColumnWidthCacheForPropertyEditFeatureControl : ColumnWidthCache
    {
        // Column type -> Width
        private Dictionary<ColumnInfo.TypeEnum, int> m_colType2Widths = new Dictionary<ColumnInfo.TypeEnum, int>();
        
        /// <summary>
        /// Sort columns are kept by field name and in view order, so RestoreSort can find them
        /// again in a grid built with new column objects.
        /// </summary>
        private List<KeyValuePair<string,ColumnSortOrder>> m_sortedFieldNames = new List<KeyValuePair<string, ColumnSortOrder>>();
        /// <summary>
        /// Number of leading sort entries that are grouping columns, handed back to
        /// ClearAndAddRange on restore.
        /// </summary>
        private int m_groupCount = 0;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ColumnWidthCacheForPropertyEditFeatureControl()
        {
            // A default of -1 makes GetWidth return -1 for attribute types never saved, which
            // RestoreWidth treats as "keep the current width".
            m_defWidth = -1;
        }

        public void Save(GridControl grid)
        {
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridView view = grid.MainView as DevExpress.XtraGrid.Views.BandedGrid.BandedGridView;
            
            Dictionary<int, int> attrType2Width = null;
            foreach (DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn col in view.Columns)
            {
                ColumnInfo colInfo = col.Tag as ColumnInfo;
                if (colInfo == null)
                    continue;

                if (colInfo.Type == ColumnInfo.TypeEnum.AttributeType)
                {
                    AttributeTypeColumnInfo attrColInfo = colInfo as AttributeTypeColumnInfo;
                    
                    // The catalogue id comes from the first attribute column only; every attribute
                    // column in this pass is stored under that catalogue's dictionary.
                    if (attrType2Width == null)
                    {
                        int fcId = attrColInfo.AttrType.Project.FeatureCatalogue.PersistentId;
                        if (!m_fc2Widths.TryGetValue(fcId, out attrType2Width))
                        {
                            attrType2Width = new Dictionary<int, int>();
                            m_fc2Widths.Add(fcId, attrType2Width);
                        }
                    }
                    attrType2Width[attrColInfo.Id] = col.Width;
                }
                else
                {
                    // Non-attribute columns share one width per column type, so a later column of
                    // the same type overwrites an earlier one.
                    m_colType2Widths[colInfo.Type] = col.Width;
                }
            }

            // save sort info
            if (view.Columns.Count > 0)
            {
                // Sort state is replaced only when the view has columns, so saving an empty grid
                // keeps the previous sort.
                m_sortedFieldNames.Clear();
                
                // For example, grouping by one column and sorting by another gives two entries
                // here and a group count of 1.
                foreach(GridColumnSortInfo sortInfo in view.SortInfo)
                    m_sortedFieldNames.Add(new KeyValuePair<string, ColumnSortOrder>(sortInfo.Column.FieldName, sortInfo.SortOrder));
                
                // See ColumnView.SaveToUserLayout()
                m_groupCount = view.SortInfo.GroupCount;
        }
        }

        /// <summary>
        /// Restore column width.
        /// </summary>
        /// <param name="col">  The column to restore column width. </param>
        public void RestoreWidth(GridColumn col)
        {
            ColumnInfo colInfo = col.Tag as ColumnInfo;
            if (colInfo != null)
            {
                int width;
                if (colInfo.Type == ColumnInfo.TypeEnum.AttributeType)
                {
                    QuadriAttributeType attrType = (colInfo as AttributeTypeColumnInfo).AttrType;
                    width = GetWidth(attrType);                    
                }
                else if (!m_colType2Widths.TryGetValue(colInfo.Type, out width))
                    width = -1;
                
                // Widths of 0 or -1 (nothing cached) leave the column as the grid created it.
                if (width > 0)
                    col.Width = width;
            }
        }

        /// <summary>
        /// Restore sort information to the grid.
        /// </summary>
        /// <param name="grid"> The grid to be restored. </param>
        public void RestoreSort(GridControl grid)
        {
            // With no saved sort, the grid's current sort is left as it is.
            if (m_sortedFieldNames.Count > 0)
            {
                ColumnView view = grid.MainView as ColumnView;
                
                // Note the col may be null when restore to a new featuer selection. This usually caused by the attribute columns.
                List<GridColumnSortInfo> sortInfoList = new List<GridColumnSortInfo>(m_sortedFieldNames.Count);
                foreach (KeyValuePair<string, ColumnSortOrder> kv in m_sortedFieldNames)
                {
                    GridColumn col = view.Columns.ColumnByFieldName(kv.Key);
                    // Columns absent or hidden in the new grid are dropped from the list, while
                    // the saved group count is still passed on unchanged.
                    if (col != null && col.Visible)
                        sortInfoList.Add(new GridColumnSortInfo(col, kv.Value));
                }

                view.SortInfo.ClearAndAddRange(sortInfoList.ToArray(), m_groupCount);
            }
        }
    }
}
