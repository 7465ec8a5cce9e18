/*
 * Handles grid cells for double attributes of a ref link part. InitCell types the cell as double
 * and loads the attribute's value. Validate parses the entry and checks it against the optional
 * bounds of the cell's attribute type. On the first failure it logs a user error and returns
 * false.
 */
using System;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DoubleRefLinkPartAttributeCellController : RefLinkPartAttributeCellController
    {
        public DoubleRefLinkPartAttributeCellController(QuadriRefLinkPart refLinkPart, QuadriBaseAttribute attr) : base(refLinkPart, attr)
        {

        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // Typing the cell as double lets the grid convert edited text to a double value.
            cell.ValueType = typeof(double);
            // With no attribute, the cell keeps whatever value base.InitCell left.
            if (Attribute != null)
                cell.Value = ((QuadriDoubleAttribute) Attribute).Value;
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            double intVal;
            // An int entry is taken as is, and anything else is parsed from its text, so "abc" is
            // logged as not a number and rejected.
            if (e.FormattedValue is int formattedInt)
                intVal = formattedInt;
            else if (!double.TryParse(e.FormattedValue.ToString(), out intVal))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }

            var attrType = GetAttrType(cell);
            {
                // A missing bound skips its check; with minimum 0 and maximum 10, entry 12.5
                // passes here and then fails the maximum check.
                double? minVal = attrType.GetDoubleMinValue();
                if (minVal.HasValue)
                    if (minVal > intVal)
                    {
                        SegmentEditorControl.UserLog.ErrorFormat(Resources.SmallerThanMinVal, intVal, minVal);
                        return false;
                    }
            }

            {
                double? maxVal = attrType.GetDoubleMaxValue();
                if (maxVal.HasValue)
                    if (maxVal < intVal)
                    {
                        SegmentEditorControl.UserLog.ErrorFormat(Resources.GreaterThanMaxVal, intVal, maxVal);
                        return false;
                    }
            }

            return true;
        }
    }
}
