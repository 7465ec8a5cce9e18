/*
 * Checks entries in an integer attribute cell. They must be whole numbers within the attribute
 * type's optional minimum and maximum, and each rejection is logged to the user log.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class IntFeatureAttributeCellController : FeatureAttributeCellController
    {
        public IntFeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            // Validate new value
            int val;
            if (e.FormattedValue is int)
            {
                val = (int)e.FormattedValue;
            }
            else if (!int.TryParse(e.FormattedValue.ToString(), out val))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }
            QuadriAttributeType type = GetAttrType(cell);

            int? min = type.GetIntMinValue();
            // Both bounds are inclusive, and each is skipped when null; with max 10, 10 passes and
            // 11 is rejected.
            if (min != null && min > val)
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.SmallerThanMinVal, val, min);
                return false;
            }
            int? max = type.GetIntMaxValue();
            if (max != null && max < val)
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.GreaterThanMaxVal, val, max);
                return false;
            }

            return true;
        }
    }
}
