// Stand-in for the Syncfusion Windows Forms grid: GridCurrentCell (Syncfusion.Windows.Forms.Grid), written from what our callers use.

namespace Syncfusion.Windows.Forms.Grid
{
    /// <summary>
    /// The cell that has the focus and, while it is edited, its editor.
    /// </summary>
    public class GridCurrentCell
    {
        private readonly GridModel m_Model;

        internal GridCurrentCell(GridModel model)
        {
            m_Model = model;
        }

        public int RowIndex { get; internal set; }

        public int ColIndex { get; internal set; }

        public bool IsEditing { get { return m_Model.Owner != null && m_Model.Owner.IsEditing; } }

        /// <summary>
        /// Makes the cell current, ending the edit of the cell before. False when a handler of
        /// CurrentCellMoving cancels the move or the cell lies outside the grid.
        /// </summary>
        public bool MoveTo(int rowIndex, int colIndex)
        {
            return MoveTo(rowIndex, colIndex, GridSetCurrentCellOptions.None);
        }

        public bool MoveTo(int rowIndex, int colIndex, GridSetCurrentCellOptions options)
        {
            return m_Model.Owner == null ? SetIndexes(rowIndex, colIndex) : m_Model.Owner.MoveCurrentCell(rowIndex, colIndex, options, true);
        }

        /// <summary>
        /// Makes the cell current and starts its edit.
        /// </summary>
        public bool Activate(int rowIndex, int colIndex)
        {
            if (!MoveTo(rowIndex, colIndex))
                return false;
            if (m_Model.Owner != null)
                m_Model.Owner.BeginEdit();
            return true;
        }

        /// <summary>
        /// Makes the cell current without telling the handlers of CurrentCellMoving and CurrentCellMoved.
        /// </summary>
        public void SetCurrentCellNoActivate(int rowIndex, int colIndex)
        {
            if (m_Model.Owner != null)
                m_Model.Owner.MoveCurrentCell(rowIndex, colIndex, GridSetCurrentCellOptions.None, false);
            else
                SetIndexes(rowIndex, colIndex);
        }

        internal bool SetIndexes(int rowIndex, int colIndex)
        {
            if (rowIndex < 0 || colIndex < 0)
                return false;
            RowIndex = rowIndex;
            ColIndex = colIndex;
            return true;
        }

        /// <summary>
        /// Saves the edit of the current cell.
        /// </summary>
        public bool EndEdit()
        {
            return m_Model.Owner == null || m_Model.Owner.EndEdit(true);
        }

        /// <summary>
        /// Drops the edit of the current cell.
        /// </summary>
        public void CancelEdit()
        {
            if (m_Model.Owner != null)
                m_Model.Owner.EndEdit(false);
        }

        /// <summary>
        /// Ends the edit of the current cell, saving it unless <paramref name="discardChanges"/> is set.
        /// </summary>
        public bool Deactivate(bool discardChanges)
        {
            return m_Model.Owner == null || m_Model.Owner.EndEdit(!discardChanges);
        }
    }
}
