using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.Grid
{
    /// <summary>
    /// A date cell: shown as a short date and edited with a date picker
    /// (<see cref="DataGridViewCalendarEditingControl"/>); like the other attribute cells it can
    /// span the rows of a feature.
    /// </summary>
    public class DataGridViewCalendarCell : MergableDataGridViewTextBoxCell
    {
        public DataGridViewCalendarCell()
        {
            Style.Format = "d";
        }

        public override Type EditType
        {
            get { return typeof(DataGridViewCalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get { return DateTime.Today; }
        }

        /// <summary>The picker starts at the cell's date, or today for a cell without one.</summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var picker = (DataGridViewCalendarEditingControl)DataGridView.EditingControl;
            picker.Value = GetValue(rowIndex) is DateTime date ? date : DateTime.Today;
        }
    }
}
