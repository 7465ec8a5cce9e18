/*
 * Lets grid cells show and edit enum attributes of a ref link part. InitCell loads the attribute's
 * enum value, Formatting renders it as short or full text, and Parsing maps typed text back to a
 * combo box item through ConvertToEnumValue. Whether short or full text is used comes from the
 * header controller kept in the Tag of row 1 of the same column.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller
{
    public class EnumRefLinkPartAttributeCellController : RefLinkPartAttributeCellController
    {
        public EnumRefLinkPartAttributeCellController(QuadriRefLinkPart refLinkPart, QuadriBaseAttribute attr) : base(refLinkPart, attr)
        {
            
        }

        public override void InitCell(DataGridViewCell cell)
        {
            base.InitCell(cell);
            if (Attribute != null)
                cell.Value = ((QuadriEnumAttribute) Attribute).Value;
        }

        public static EnumFeatureAttributeHeaderCellController GetHeaderCell(DataGridViewCell cell)
        {
            // Row 1 of the cell's column holds the header, and a Tag of any other type yields
            // null.
            DataGridViewCell rowItem = cell.DataGridView[cell.ColumnIndex, 1];
            return rowItem.Tag as EnumFeatureAttributeHeaderCellController;
        }

        public static object ConvertToEnumValue(object val, DataGridViewCell cell)
        {
            // Values that are already enum values pass through unchanged.
            if (val is QuadriEnumValue)
                return val;
            if (cell is DataGridViewComboBoxCell comboBoxCell)
            {
                string strVal = val.ToString();
                DataGridViewComboBoxCell.ObjectCollection itemCollection = comboBoxCell.Items;
                // The first item whose short or full display text equals the value's text is
                // returned, so with short values on, "A" matches an item whose DisplayedShortValue
                // is "A".
                bool useShortValue = GetHeaderCell(cell).UseShortValue;
                foreach (EnumFeatureAttributeHeaderCellController.ComboBoxItem item in itemCollection)
                {
                    if (useShortValue)
                    {
                        if (string.Equals(strVal, item.DisplayedShortValue))
                            return item;
                    }
                    else
                    {
                        if (string.Equals(strVal, item.DisplayedFullValue))
                        {
                            return item;
                        }

                    }
                }
            }
            // Non-combo cells and text that matches no item both give null.
            return null;
        }

        public override bool Formatting(DataGridViewCell cell, DataGridViewCellFormattingEventArgs e)
        {
            object val = cell.Value;
            if (val is QuadriEnumValue enumVal)
            {
                bool useShortValue = GetHeaderCell(cell).UseShortValue;
                if (useShortValue)
                    e.Value = enumVal.GetUsableOrNotUsableShortValue().ToString();
                else
                    e.Value = enumVal.GetValue().ToString();
                return true;
            }

            // False signals that the cell value was not an enum value and was left unformatted.
            return false;
        }

        public override bool Parsing(DataGridViewCell cell, DataGridViewCellParsingEventArgs e)
        {
            object newVal = ConvertToEnumValue(e.Value, cell);

            // A null result is accepted only for an empty entry, and unmatched text makes Parsing
            // return false.
            if (newVal == null)
                return e.Value == null; //convert completely failed, but val is null so just empty cell
            e.Value = newVal;
            return true;
        }
    }
}
