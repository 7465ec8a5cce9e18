using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor
{
    /// <summary>
    /// The cache to save/restore the column width.
    /// </summary>
    public class ColumnWidthCache
    {
        /// <summary>
        /// Returned by GetWidth for attribute types that have no saved width.
        /// </summary>
        protected int m_defWidth = 100;

        // Fc -> [attribute type id -> Width ]
        protected Dictionary<int, Dictionary<int, int>> m_fc2Widths = new Dictionary<int, Dictionary<int, int>>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public ColumnWidthCache()
        {
        }

        /// <summary>
        /// Save the width of attribute columns.
        /// </summary>
        /// <param name="grid">     The grid. </param>
        /// <param name="startOfAttrCol">   The index of first attribute column. </param>
        /// <param name="atRowIndex">       Index of the at row. </param>
        public void Save(DataGridView grid, int startOfAttrCol, int atRowIndex)
        {
            // Nothing is saved when the header row does not exist yet, for example in an empty
            // grid.
            if (atRowIndex >= grid.RowCount)
                return;

            DataGridViewRow attrNameRow = grid.Rows[atRowIndex];           
            Dictionary<int, int> attrType2Width = null;
            for (int iCol = startOfAttrCol; iCol < grid.ColumnCount; ++iCol)
            {
                DataGridViewCell cell = attrNameRow.Cells[iCol];
                Controller.FeatureAttributeHeaderCellController ctrl = cell.Tag as Controller.FeatureAttributeHeaderCellController;
                // Columns without an attribute-type header controller, such as name or station
                // columns, are skipped.
                if (ctrl == null || ctrl.AttrType == null)
                {
                    continue;
                }

                // The catalogue is taken from the first attribute column only. All later columns
                // in the row are stored under that same catalogue.
                if (attrType2Width == null)
                {
                    int fcId = ctrl.AttrType.Project.FeatureCatalogue.PersistentId;
                    if (!m_fc2Widths.TryGetValue(fcId, out attrType2Width))
                    {
                        attrType2Width = new Dictionary<int, int>();
                        m_fc2Widths.Add(fcId, attrType2Width);
                    }
                }
                // An existing width for the same attribute type is overwritten, so the latest
                // layout wins.
                attrType2Width[ctrl.AttrType.Id] = cell.OwningColumn.Width;
            }
        }

        /// <summary>
        /// Gets the width of a attribute type column.
        /// </summary>
        /// <param name="at">   The attribute type. </param>
        /// <returns>   The width. </returns>
        public int GetWidth(QuadriAttributeType at)
        {
            // Widths are looked up per feature catalogue, so the same attribute id in another
            // catalogue does not share a width.
            int fcId = at.Project.FeatureCatalogue.PersistentId;
            Dictionary<int, int> attrType2Width = null;
            if (m_fc2Widths.TryGetValue(fcId, out attrType2Width))
            {
                int width;
                if (attrType2Width.TryGetValue(at.Id, out width))
                    return width;
            }
            return m_defWidth;
        }
    }

    /// <summary>
    /// The cache to save/restore the column width.
    /// </summary>
    public class ColumnWidthCacheForFeatureControl : ColumnWidthCache
    {
        private int m_featureNameColWidth = 100;
        private int m_fromStationColWidth = 100;
        private int m_toStationColWidth = 100;

        /// <summary>
        /// Save the width of the grid.
        /// </summary>
        /// <param name="grid">         The grid. </param>
        /// <param name="featureCtrl">  The feature control. </param>
        /// <param name="atRowIndex">   Index of the at row. </param>
        public void Save(DataGridView grid, FeatureEditor.FeatureControl featureCtrl, int atRowIndex)
        {
            if (atRowIndex >= grid.RowCount)
                return;

            // Saves the attribute columns first, then the fixed columns below.
            Save(grid, featureCtrl.BeginAttrCol, atRowIndex);            

            // Update the from/to station columns
            if( featureCtrl.FromStationCol >= 0 )
                m_fromStationColWidth = grid.Columns[featureCtrl.FromStationCol].Width;
            // A negative index means the column is not shown; its last saved width is kept.
            if( featureCtrl.ToStationCol >= 0)
                m_toStationColWidth = grid.Columns[featureCtrl.ToStationCol].Width;

            // Update the feature name column
            m_featureNameColWidth = grid.Columns[1].Width;
        }

        /// <summary>
        /// Column 1 is taken as the feature name column when saving.
        /// </summary>
        public int FeatureNameColWidth
        {
            get { return m_featureNameColWidth; }
        }

        public int FromStationColWidth
        {
            get { return m_fromStationColWidth; }
        }

        public int ToStationColWidth
        {
            get { return m_toStationColWidth; }
        }
    }
}
