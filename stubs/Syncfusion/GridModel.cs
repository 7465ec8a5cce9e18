// Stand-in for the Syncfusion Windows Forms grid: GridModel (Syncfusion.Windows.Forms.Grid), written from what our callers use.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// What a grid holds: the row and column counts, the cells' own styles and values, sizes, hidden
    /// rows and columns, base styles, cell models and selections.
    /// </summary>
    public class GridModel
    {
        private readonly Dictionary<long, GridStyleInfo> m_Cells = new Dictionary<long, GridStyleInfo>();
        private int m_RowCount;
        private int m_ColCount;

        public GridModel()
        {
            ColWidths = new GridSizeCollection(this, 65);
            RowHeights = new GridSizeCollection(this, 21);
            Cols = new GridRowColCollection(this);
            Rows = new GridRowColCollection(this);
            Options = new GridModelOptions();
            Selections = new GridSelections(this);
            CellModels = new GridCellModelCollection();
            BaseStylesMap = new GridBaseStylesMap();
            CurrentCell = new GridCurrentCell(this);
        }

        internal GridControlBase Owner { get; set; }

        internal void RefreshOwner()
        {
            if (Owner != null)
                Owner.Invalidate();
        }

        /// <summary>
        /// While set, the values of read-only cells can be written.
        /// </summary>
        public bool IgnoreReadOnly { get; set; }

        public int RowCount { get { return m_RowCount; } set { m_RowCount = Math.Max(0, value); RefreshOwner(); } }

        public int ColCount { get { return m_ColCount; } set { m_ColCount = Math.Max(0, value); RefreshOwner(); } }

        public GridSizeCollection ColWidths { get; private set; }

        public GridSizeCollection RowHeights { get; private set; }

        public GridRowColCollection Cols { get; private set; }

        public GridRowColCollection Rows { get; private set; }

        public GridModelOptions Options { get; private set; }

        public GridSelections Selections { get; private set; }

        public GridCellModelCollection CellModels { get; private set; }

        public GridBaseStylesMap BaseStylesMap { get; private set; }

        public GridCurrentCell CurrentCell { get; private set; }

        /// <summary>
        /// The cell's own style, where its value is kept when no SaveCellInfo handler takes it.
        /// </summary>
        public GridStyleInfo this[int row, int col]
        {
            get
            {
                long key = ((long)row << 32) | (uint)col;
                GridStyleInfo style;
                if (!m_Cells.TryGetValue(key, out style))
                    m_Cells[key] = style = new GridStyleInfo(this);
                return style;
            }
        }

        /// <summary>
        /// Forgets every cell's own style; with <paramref name="clearStyles"/> false the values go and
        /// the rest of the styles stay.
        /// </summary>
        public void Clear(bool clearStyles)
        {
            if (clearStyles)
            {
                m_Cells.Clear();
            }
            else
            {
                foreach (GridStyleInfo style in m_Cells.Values)
                    style.CellValue = null;
            }
            RefreshOwner();
        }
    }
}
