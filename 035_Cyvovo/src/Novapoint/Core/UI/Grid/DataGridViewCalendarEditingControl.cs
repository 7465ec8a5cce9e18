/*
 * Hosts a DateTimePicker as the in-cell editor of a DataGridView. The grid assigns the row index
 * and owning grid, reads and writes the value as a short date string, and asks which keys the
 * picker should keep. When the user changes the date, the control marks itself changed and tells
 * the grid the current cell is dirty, so the grid commits the edit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace Cyvovo.Novapoint.Core.UI.Grid
{
    public class DataGridViewCalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private DataGridView m_dataGridView;
        private int m_rowIndex;
        private Boolean m_valueChanged = false;


        public DataGridViewCalendarEditingControl()
        {
            // Default to the short date.
            this.Format = DateTimePickerFormat.Short;
        }

        #region IDataGridViewEditingControl implementation

        public object EditingControlFormattedValue
        {
            get
            {
                // Reading always yields the short date text of the picker's current value,
                // whatever string was last assigned.
                return Value.ToShortDateString();
            }
            set
            {
                // Values that are not strings, including null, are ignored and leave the picker's
                // date unchanged.
                String newValue = value as String;
                if (newValue != null)
                {
                    try
                    {
                        // This will throw an exception if the string is 
                        // empty or not in the format of a date.
                        this.Value = DateTime.Parse(newValue);
                    }
                    catch
                    {
                        // In the case of an exception, just use the 
                        // default value so we're not left with a null
                        // value.
                        this.Value = DateTime.Now;
                    }
                }
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and the calendar's fore and month background colours are taken from
            // the cell style; other style settings are not applied.
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get
            {
                return m_rowIndex;
            }
            set
            {
                m_rowIndex = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Let the DateTimePicker handle the keys listed.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // No preparation needs to be done.
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // False tells the grid not to move or resize the control when the date changes.
                return false;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return m_dataGridView;
            }
            set
            {
                m_dataGridView = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return m_valueChanged;
            }
            set
            {
                m_valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                // Uses the picker's own cursor for the editing panel.
                return base.Cursor;
            }
        }

        #endregion

        // Notify the DataGridView that the contents of the cell
        // have changed.
        protected override void OnValueChanged(EventArgs eventargs)
        {
            // Setting the flag before notifying means the grid sees a changed control when it
            // handles the dirty notice; the grid must already be assigned through
            // EditingControlDataGridView before the value changes.
            m_valueChanged = true;
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
