/*
 * Edits an int property in a right-aligned cell, treating int.MaxValue as the empty value on
 * display and storing it when the cell is cleared. Integer input outside the constructor's
 * inclusive bounds throws, which aborts AbstractColumn.SaveStyle before its follow-up steps.
 */
using System;
using structure;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class Int32Column : AbstractColumn {
        private int m_MinValue;
        private int m_MaxValue;

        public Int32Column(string title, string propertyName) : this(title, propertyName, null) { }

        public Int32Column(string title, string propertyName, int minValue, int maxValue) : this(title, propertyName, minValue, maxValue, null) { }

        public Int32Column(string title, string propertyName, AbstractColumn processCodeColumn) : this(title, propertyName, int.MinValue, BaseSupportWrapper.UndefinedIntValue, processCodeColumn) { }

        public Int32Column(string title, string propertyName, int minValue, int maxValue, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) {
            m_MinValue = minValue;
            m_MaxValue = maxValue;
        }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            if (value is int && (int)value != int.MaxValue) {
                return value;
            }

            return null;
        }

        public override bool SetValue(GridEntry entry, object value) {
            // Only boxed ints are range-checked; with bounds 0 and 100, 101 throws the too-big
            // error while 100 is stored.
            if (value is int intValue) {
                if (intValue < m_MinValue) {
                    throw new Exception(Properties.Resources.RockSupportError_ValueIsTooSmall);
                }

                if (intValue > m_MaxValue) {
                    throw new Exception(Properties.Resources.RockSupportError_ValueIsTooBig);
                }
            }

            // Null becomes int.MaxValue, which GetGridValue shows as blank; any other non-int
            // value reaches the base reflection write unchecked.
            return base.SetValue(entry, value ?? int.MaxValue);
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;
            styleInfo.CellValueType = typeof(int);
        }
    }
}
