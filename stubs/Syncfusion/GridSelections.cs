// Stand-in for the Syncfusion Windows Forms grid: GridSelections (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The selected ranges of a grid.
    /// </summary>
    public class GridSelections
    {
        private readonly GridModel m_Model;
        private readonly GridRangeInfoList m_Ranges = new GridRangeInfoList();

        internal GridSelections(GridModel model)
        {
            m_Model = model;
        }

        public GridRangeInfoList Ranges { get { return m_Ranges; } }

        public void Add(GridRangeInfo range)
        {
            if (!m_Ranges.Contains(range))
                m_Ranges.Add(range);
            m_Model.RefreshOwner();
        }

        public void Clear()
        {
            m_Ranges.Clear();
            m_Model.RefreshOwner();
        }

        /// <summary>
        /// Replaces <paramref name="oldRange"/> (or, if it is not selected, every range) by
        /// <paramref name="newRange"/>.
        /// </summary>
        public void ChangeSelection(GridRangeInfo oldRange, GridRangeInfo newRange)
        {
            if (!m_Ranges.Remove(oldRange))
                m_Ranges.Clear();
            Add(newRange);
        }

        public bool IsSelected(int row, int col)
        {
            return m_Ranges.Exists(r => r.Contains(row, col));
        }

        /// <summary>
        /// The selected rows, one range a row. With nothing selected and
        /// <paramref name="considerCurrentCell"/> set, the current cell's row.
        /// </summary>
        public GridRangeInfoList GetSelectedRows(bool bRangeRowsOnly, bool considerCurrentCell)
        {
            SortedSet<int> rows = new SortedSet<int>();
            foreach (GridRangeInfo range in m_Ranges)
            {
                if (bRangeRowsOnly && range.RangeType != GridRangeInfoType.Rows && range.RangeType != GridRangeInfoType.Table)
                    continue;
                for (int row = Math.Max(range.Top, 1); row <= Math.Min(range.Bottom, m_Model.RowCount); row++)
                    rows.Add(row);
            }
            if (rows.Count == 0 && considerCurrentCell && m_Model.CurrentCell.RowIndex > 0)
                rows.Add(m_Model.CurrentCell.RowIndex);
            GridRangeInfoList list = new GridRangeInfoList();
            foreach (int row in rows)
                list.Add(GridRangeInfo.Row(row));
            if (rows.Contains(m_Model.CurrentCell.RowIndex))
                list.ActiveRange = GridRangeInfo.Row(m_Model.CurrentCell.RowIndex);
            return list;
        }
    }
}
