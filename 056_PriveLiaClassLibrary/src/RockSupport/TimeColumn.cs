/*
 * Edits the time-of-day part of a DateTime property through a masked HH:MM cell, displaying it as
 * HH:mm text and storing DateTime.MinValue for an empty time. Sorting uses a dedicated
 * TimeComparer.
 */
using System;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class TimeColumn : AbstractColumn {
        public TimeColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public TimeColumn(string title, string propertyName, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) { }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            if (value is DateTime && (DateTime)value != DateTime.MinValue) {
                return string.Format("{0:HH:mm}", value);
            }

            return null;
        }

        public override bool SetValue(GridEntry entry, object value) {
            if (value is string str) {
                // An empty string or four spaces clears the time.
                if (str == "" || str == "    ") {
                    return base.SetValue(entry, DateTime.MinValue);
                }
                // Accepts four digits or HH:MM with a colon; "0930" and "09:30" both give 9:30.
                // "9:30" fails because its first two characters do not parse, and out-of-range
                // values such as "2460" throw.
                if (str.Length == 4 && int.TryParse(str.Substring(0, 2), out int hour) && int.TryParse(str.Substring(2), out int minute) ||
                    str.Length == 5 && str[2] == ':' && int.TryParse(str.Substring(0, 2), out hour) && int.TryParse(str.Substring(3), out minute)) {
                    if (0 <= hour && hour < 24 && 0 <= minute && minute < 60) {
                        // Only the hour and minute matter; the date part is fixed at 1 January of
                        // year 2.
                        return base.SetValue(entry, new DateTime(2, 1, 1, hour, minute, 0));
                    }
                }

                throw new Exception("Invalid time.");
            }

            // Non-string values return false without writing.
            return false;
        }

        public override System.Collections.IComparer GetComparer(Type entryType) {
            return new TimeComparer(entryType.GetProperty(PropertyName), SortOrder == SortOrderType.Descending);
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.CellType = "MaskEdit";
            styleInfo.MaskEdit.AllowPrompt = false;
            styleInfo.MaskEdit.Mask = "99:99";
            styleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;
        }
    }
}
