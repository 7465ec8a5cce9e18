/*
 * Edits a double property in a right-aligned cell, using BaseSupportWrapper.UndefinedDoubleValue
 * as the empty value in both directions. Typed text is parsed and checked against a minimum and
 * maximum given to the constructor. Bad input is reported by throwing, which stops
 * AbstractColumn.SaveStyle before its follow-up steps.
 */
using System;
using System.Globalization;
using structure;
using Syncfusion.Windows.Forms.Grid;

namespace PriveLiaClassLibrary.RockSupport {
    class DoubleColumn : AbstractColumn {
        private double m_MinValue;
        private double m_MaxValue;

        public DoubleColumn(string title, string propertyName) : this(title, propertyName, null) { }

        public DoubleColumn(string title, string propertyName, double minValue, double maxValue) : this(title, propertyName, minValue, maxValue, null) { }

        public DoubleColumn(string title, string propertyName, AbstractColumn processCodeColumn) : this(title, propertyName, double.MinValue, BaseSupportWrapper.UndefinedDoubleValue, processCodeColumn) { }

        public DoubleColumn(string title, string propertyName, double minValue, double maxValue, AbstractColumn processCodeColumn) : base(title, propertyName, processCodeColumn) {
            m_MinValue = minValue;
            m_MaxValue = maxValue;
        }

        public override object GetGridValue(GridEntry entry) {
            object value = base.GetGridValue(entry);
            // The undefined marker and non-double values display as an empty cell.
            if (value is double && (double)value != BaseSupportWrapper.UndefinedDoubleValue) {
                return value;
            }

            return null;
        }

        public override bool SetValue(GridEntry entry, object value) {
            if (value == null) {
                return base.SetValue(entry, BaseSupportWrapper.UndefinedDoubleValue);
            }

            // Commas become dots and parsing uses the invariant culture, so "3,5" and "3.5" both
            // store 3.5. The allowed styles exclude thousands separators and exponents, so "1e3"
            // or "1,000.5" throws the invalid-value error.
            if (value is string str) {
                NumberStyles numberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
                string cleanStr = str.Replace(',', '.');
                if (cleanStr == "") {
                    return base.SetValue(entry, BaseSupportWrapper.UndefinedDoubleValue);
                }
                if (double.TryParse(cleanStr, numberStyle, CultureInfo.InvariantCulture, out double doubleValue)) {
                    // Bounds are inclusive: a value equal to the minimum or maximum is stored.
                    if (doubleValue < m_MinValue) {
                        throw new Exception(Properties.Resources.RockSupportError_ValueIsTooSmall);
                    } else if (doubleValue > m_MaxValue) {
                        throw new Exception(Properties.Resources.RockSupportError_ValueIsTooBig);
                    }
                    return base.SetValue(entry, doubleValue);
                }

                throw new Exception(Properties.Resources.RockSupportError_ValueIsInvalid);
            } else if (value is double dblValue) {
                return base.SetValue(entry, dblValue);
            }

            return false;
        }

        protected override void DoQueryStyle(GridStyleInfo styleInfo, GridDataSource doc, GridEntry entry) {
            styleInfo.HorizontalAlignment = GridHorizontalAlignment.Right;
        }
    }
}
