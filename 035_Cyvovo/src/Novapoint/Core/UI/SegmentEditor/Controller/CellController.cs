/*
 * Groups grid cells that show one shared value under a single controller. InitCell registers a
 * cell, stores the controller in its Tag and sets ReadOnly from CanEdit, so cells must be
 * registered before value propagation does anything. An edit reported through CellValueIsChanged,
 * or a value pushed through SetCellValue, is copied to the registered cells and marks the
 * controller modified. Parsing, Formatting, Validate and Apply are overridable hooks whose
 * defaults do nothing special.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class CellController
    {
        protected bool m_isModified = false;
        protected List<DataGridViewCell> m_controlledCells = new List<DataGridViewCell>();
        public CellController() { }
        public int CellCount
        {
            get { return m_controlledCells.Count; }
        }

        public DataGridViewCell this[int index]
        {
            get { return m_controlledCells[index]; }
        }

        public virtual bool CanEdit
        {
            get { return true; }
        }
        public bool IsModified
        {
            // Reported as modified only while editing is allowed, so a controller that cannot edit
            // never reads as modified, even after a value was set.
            get { return CanEdit && m_isModified; }
            set { m_isModified = value; }
        }

        public virtual void CellValueIsChanged(DataGridViewCell cell)
        {
            var val = cell.Value;
            // The source cell is skipped by matching both row and column index, so every
            // registered cell at another position receives its value.
            foreach (var item in m_controlledCells)
                if (item.RowIndex != cell.RowIndex || item.ColumnIndex != cell.ColumnIndex)
                    item.Value = val;
            IsModified = true;
        }

        public virtual void SetCellValue(object val)
        {
            foreach (var item in m_controlledCells)
                item.Value = val;
            IsModified = true;
        }

        public int GetMinRowIndex()
        {
            // With no registered cells the result stays int.MaxValue.
            int minRow = int.MaxValue;
            foreach (var item in m_controlledCells)
                if (minRow > item.RowIndex)
                    minRow = item.RowIndex;
            return minRow;
        }

        public virtual void ResetCellValue()
        {
            // Only the flag is cleared; the values in the cells are left as they are.
            m_isModified = false;
        }

        public virtual void InitCell(DataGridViewCell cell)
        {
            m_controlledCells.Add(cell);
            cell.Tag = this;
            // ReadOnly is taken from CanEdit at registration and is not refreshed here if CanEdit
            // changes later.
            cell.ReadOnly = !CanEdit;
        }

        public virtual bool Parsing(DataGridViewCell cell, DataGridViewCellParsingEventArgs e)
        {
            return false;
        }

        public virtual bool Formatting(DataGridViewCell cell, DataGridViewCellFormattingEventArgs e)
        {
            return false;
        }

        public virtual bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            return true;
        }

        public virtual bool Validate(DataGridViewCell cell, object formattedValue)
        {
            // The event args are built by reflection through their non-public constructor with
            // column index, row index and formatted value, then handed to the event-args overload,
            // so overrides of that overload also apply to this path.
            DataGridViewCellValidatingEventArgs parsingArgs = (DataGridViewCellValidatingEventArgs)System.Activator.CreateInstance(
                            typeof(DataGridViewCellValidatingEventArgs),
                            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                            null,
                            new object[] { cell.ColumnIndex, cell.RowIndex, formattedValue },
                            System.Globalization.CultureInfo.CurrentCulture
                            );
            return Validate(cell, parsingArgs);
        }

        /// <summary>
        /// Updates the change to the underlying data-source
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        public virtual bool Apply(DataGridViewCell cell)
        {
            return false;
        }

        public void ClearControlledCell()
        {
            m_controlledCells.Clear();
        }

        public HeaderCellController GetHeaderController()
        {
            // The header controller is looked up from the first registered cell only.
            if (m_controlledCells.Count > 0)
                return HeaderCellController.GetHeaderController(m_controlledCells[0]);
            return null;
        }


    }
}
