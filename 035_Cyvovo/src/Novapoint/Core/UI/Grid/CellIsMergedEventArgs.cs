/*
 * Carries a grid cell's row and column along with a list of old/new cell pairs that handlers add
 * through AddCellPair; OldCells returns a new array built from that list on every read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace Cyvovo.Novapoint.Core.UI.Grid
{
	public class CellIsMergedEventArgs : EventArgs
	{
		private Int32 m_rowIndex;
		private Int32 m_colIndex;

        /// <summary>
        /// Starts empty, so OldCells yields a zero-length array until AddCellPair is called.
        /// </summary>
        private List<ReplaceCellPair> m_cells = new List<ReplaceCellPair>();

		public CellIsMergedEventArgs(Int32 rowIndex, Int32 colIndex)
			:base()
		{
			m_rowIndex = rowIndex;
			m_colIndex = colIndex;
		}

		public Int32 RowIndex
		{
			get
			{
				return m_rowIndex;
			}
		}

		public Int32 ColIndex
		{
			get
			{
				return m_colIndex;
			}
		}

        public ReplaceCellPair[] OldCells
		{
			get
			{
                return m_cells.ToArray();
			}
		}

        public void AddCellPair(DataGridViewCell oldCell, DataGridViewCell newCell)
        {
            m_cells.Add(new ReplaceCellPair() { OldCell = oldCell, NewCell = newCell });
        }
	}
}
