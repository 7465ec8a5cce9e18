/*
 * Binds a double attribute to a grid cell. InitCell types the cell as double and loads the stored
 * value, and Validate rejects entries that are not numbers or that fall outside the attribute
 * type's optional range, logging the reason to the user log.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class DoubleFeatureAttributeCellController : FeatureAttributeCellController
    {
        public DoubleFeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            // Set after base.InitCell, so this double value type is the one the cell keeps.
            cell.ValueType = typeof(double);
            if (Attribute != null)
                cell.Value = ((QuadriDoubleAttribute)Attribute).Value;
            else
                cell.Value = null;
        }

        public override bool Validate(DataGridViewCell cell, DataGridViewCellValidatingEventArgs e)
        {
            // Validate new value
            double val;
            if (e.FormattedValue is int)
            {
                val = (int)e.FormattedValue;
            }
            else if (e.FormattedValue is double)
            {
                val = (double)e.FormattedValue;
            }
            else if (!double.TryParse(e.FormattedValue.ToString(), out val))
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.StringIsNotANumber, e.FormattedValue);
                return false;
            }

            QuadriAttributeType type = GetAttrType(cell);

            double? min = type.GetDoubleMinValue();
            // Bounds are inclusive: with min 0, an entry of 0 passes and -0.5 is rejected; a null
            // bound means no limit on that side.
            if (min != null && min > val)
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.SmallerThanMinVal, val, min);
                return false;
            }
            double? max = type.GetDoubleMaxValue();
            if (max != null && max < val)
            {
                SegmentEditorControl.UserLog.ErrorFormat(Resources.GreaterThanMaxVal, val, max);
                return false;
            }

            return true;
        }
    }
}
