/*
 * Edits a DateTime property with a month-calendar cell formatted dd.MM.yyyy, treating
 * DateTime.MinValue as no date so such cells show empty. Writes use the base reflection path
 * unchanged.
 */
using System;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class DateColumn : AbstractColumn {
        public DateColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public DateColumn(string title, string propertyName, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) { }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            // Any non-DateTime value, like MinValue, yields null, which the grid shows as an empty
            // cell.
            if (value is DateTime && (DateTime)value != DateTime.MinValue) {
                return value;
            }

            return null;
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.CellType = "MonthCalendar";
            styleInfo.Format = "dd.MM.yyyy";
            styleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;
            styleInfo.CellValueType = typeof(DateTime);
        }
    }
}
