/*
 * Validates integer cells of a ref link part. The entry must be an int or parse as one, then fall
 * within the attribute type's optional minimum and maximum. Each failure is logged to the user log
 * and reported as false.
 */
using System.Windows.Forms;

using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class IntRefLinkPartAttributeCellController : RefLinkPartAttributeCellController
    {
        public IntRefLinkPartAttributeCellController(QuadriRefLinkPart refLinkPart, QuadriBaseAttribute attr) : base(refLinkPart, attr)
        {

        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            // Text such as "3.5" fails int parsing and is rejected as not a number.
            if (!(e.FormattedValue is int intVal))
                if (!int.TryParse(e.FormattedValue.ToString(), out intVal))
                {
                    SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                    return false;
                }

            var attrType = GetAttrType(cell);
            {
                // Missing bounds skip their checks; with minimum 1 and maximum 100, entry 0 logs
                // SmallerThanMinVal and 101 logs GreaterThanMaxVal.
                int? minVal = attrType.GetIntMinValue();
                if (minVal.HasValue)
                    if (minVal > intVal)
                    {
                        SegmentEditorControl.UserLog.ErrorFormat(Resources.SmallerThanMinVal, intVal, minVal);
                        return false;
                    }
            }

            {
                int? maxVal = attrType.GetIntMaxValue();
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
