/*
 * Presents a boolean entry property as a centred check-box cell, exchanging it with the grid as
 * the strings "0" and "1".
 */
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class BooleanColumn : AbstractColumn {
        public BooleanColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public BooleanColumn(string title, string propertyName, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) { }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            if (value is bool) {
                if (!((bool)value)) {
                    return "0";
                } else {
                    return "1";
                }
            }

            return false;
        }

        /// <summary>
        /// Only string input is accepted: exactly "1" stores true, any other string stores false,
        /// and a non-string value returns false without writing.
        /// </summary>
        public override bool SetValue(GridEntry entry, object value) {
            if (value is string str) {
                return base.SetValue(entry, str == "1");
            }

            return false;
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.CellType = "CheckBox";
            styleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
        }
    }
}
