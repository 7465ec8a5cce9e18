/*
 * Lets a grid cell edit an enum attribute. InitCell loads the stored enum value, and Parsing turns
 * typed or selected text back into an enum value or a combo box item before the grid stores it.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class EnumFeatureAttributeCellController : FeatureAttributeCellController
    {
        public EnumFeatureAttributeCellController(QuadriFeatureItem feature, QuadriBaseAttribute attr) : base(feature, attr)
        {
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            QuadriAttributeType type = GetAttrType(cell);
            if (Attribute != null)
                cell.Value = ((QuadriEnumAttribute)Attribute).Value;
            else
                cell.Value = null;
        }

        /// <summary>
        /// Text is matched only in combo box cells, by exact, case-sensitive comparison with each
        /// item's DisplayedFullValue. The matching item itself is returned, and a plain cell or no
        /// match gives null.
        /// </summary>
        public object ConvertToEnumValue(object val, DataGridViewCell cell)
        {
            if (val is QuadriEnumValue)
                return val;

            if (val == null)
                return null;

            DataGridViewComboBoxCell cell_Combo = cell as DataGridViewComboBoxCell;
            if (cell_Combo != null)
            {
                string strVal = val.ToString();
                DataGridViewComboBoxCell.ObjectCollection items = cell_Combo.Items;
                foreach (EnumFeatureAttributeHeaderCellController.ComboBoxItem item in items)
                {
                    if (strVal.Equals(item.DisplayedFullValue))
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public override bool Parsing(DataGridViewCell cell, DataGridViewCellParsingEventArgs e)
        {
            object val = ConvertToEnumValue(e.Value, cell);
            // A failed conversion counts as success only when the input was null, which lets the
            // cell be cleared.
            if (val == null)
                return e.Value == null;

            e.Value = val;
            return true;
        }
    }
}
