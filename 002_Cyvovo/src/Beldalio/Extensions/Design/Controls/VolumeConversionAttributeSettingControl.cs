/*
 * Shows one row per value of a chosen attribute of a volume conversion entity, so that each value
 * can be given its own solid output settings. FillValue builds the rows, and every row starts with
 * the same settings, taken from one VolumeOutput. It adds cells in the six-column order that the
 * base class's InitialGrid defines and that GetOutput reads by index. When an editing combo box
 * changes value, the handler asks the base class to rebuild the detail cell next to a changed
 * solid feature type cell. GetConversionAttribute reads the rows back into a dictionary keyed by
 * attribute value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public class VolumeConversionAttributeSettingControl : VolumeConversionSettingGridBaseControl
    {
        public VolumeConversionAttributeSettingControl()
            : base()
        {
            // The columns must exist before FillValue adds rows, because each row's cells are
            // matched to columns by position.
            InitialGrid();
            RowHeadersVisible = false;
            ColumnHeadersVisible = false;
            this.Dock = System.Windows.Forms.DockStyle.None;

            // The grid hosts combo box cells, so the handler wires value-change tracking onto each
            // editing control as it is shown.
            EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(gridView_EditingControlShowing);
        }

        #region Methods
        /// <summary>
        /// Rebuilds the grid from scratch. The attribute's value map is looked up first under the
        /// attribute name, then under its numeric id as a string. For example, "Material" mapped to
        /// 7 in attributeName2Id is looked up as key "7". If neither key exists, the dictionary
        /// indexer throws KeyNotFoundException.
        /// </summary>
        public void FillValue(VolumeConversionEntity entity, QuadriFeatureSet featureSet, Dictionary<string, int> attributeName2Id, string selectedAttribute, VolumeOutput output)
        {
            Rows.Clear();
            Dictionary<string, AttributeConversionItem> atts;
            if (entity.CommonAttributes.ContainsKey(selectedAttribute))
                atts = entity.CommonAttributes[selectedAttribute];
            else
            {
                string intIndex = attributeName2Id[selectedAttribute].ToString();
                atts = entity.CommonAttributes[intIndex];
            }

            foreach (KeyValuePair<string, AttributeConversionItem> kv in atts)
            {
                DataGridViewRow aRow = new DataGridViewRow();
                DataGridViewCheckBoxCell checkBox0 = new DataGridViewCheckBoxCell();
                // Every value starts selected; GetConversionAttribute reads this checkbox back as
                // IsSelected.
                checkBox0.Value = true;
                checkBox0.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                aRow.Cells.Add(checkBox0);

                string fTypeStr = null;
                // An entity keyed by the "display by attribute type" resource text spans several
                // feature types, so it gets a generic label. Any other key must parse as an int
                // index into the feature types of the first feature set item's project, or
                // Convert.ToInt32 throws.
                if (entity.Key == Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxDisplayByAttributeTypeItem)
                    fTypeStr = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingVariousFeatureTypesCellString;
                else
                {
                    int featureTypeKey = System.Convert.ToInt32(entity.Key);
                    fTypeStr = featureSet.GetItemFromIndex(0).Project.FeatureTypes[featureTypeKey].Name;
                }
                // Feature type name followed by the count in brackets, for example "Road(3)".
                string descriptionStr = fTypeStr + "(" + kv.Value.AttributeCount.ToString() + ")";
                DataGridViewTextBoxCell cell1 = new DataGridViewTextBoxCell();
                cell1.Value = descriptionStr;
                aRow.Cells.Add(cell1);

                DataGridViewCell cell2 = new DataGridViewTextBoxCell();
                cell2.Value = kv.Key;
                aRow.Cells.Add(cell2);

                // Solid Feature Type
                SolidFeatureTypeComboBox feature = new SolidFeatureTypeComboBox();
                feature.Value = output.OutputType.ToString();
                aRow.Cells.Add(feature);

                //Detail
                SolidDetailComboBox detailComboBox = new SolidDetailComboBox();
                // The detail list is chosen from the same output-type text set on the feature
                // cell. Its Tag dictionary, keyed by detail id, turns output.DetailAttributeValue
                // into the material name to display.
                detailComboBox = GetSolidDetailComboBox(feature, output.OutputType.ToString());
                Dictionary<int, VolumeDetail> details = detailComboBox.Tag as Dictionary<int, VolumeDetail>;
                detailComboBox.Value = details[output.DetailAttributeValue].MaterialName;
                aRow.Cells.Add(detailComboBox);

                // designed or existing
                DesignedOrExistingComboBox designedOrExistingCell = new DesignedOrExistingComboBox();
                designedOrExistingCell.Value = output.DesignedOrExistingVolume.ToString();
                aRow.Cells.Add(designedOrExistingCell);
                aRow.Tag = entity;
                Rows.Add(aRow);

            }
        }

        private void gridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // Removing before adding keeps exactly one subscription, because the grid reuses
                // the same editing control for many cells.
                comboBox.SelectedValueChanged -= new EventHandler(comboBox_SelectedIndexChanged);
                comboBox.SelectedValueChanged += new EventHandler(comboBox_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Clears the caller's dictionary and adds one item per row, keyed by the Property column
        /// text. Two rows with the same text make Add throw ArgumentException. A null checkbox
        /// value counts as not selected.
        /// </summary>
        public void GetConversionAttribute(ref Dictionary<string, AttributeConversionItem> attributeConversionItems)
        {
            attributeConversionItems.Clear();
            foreach (DataGridViewRow row in Rows)
            {
                AttributeConversionItem conversionItem = new AttributeConversionItem();
                conversionItem.AttributeValue = row.Cells[2].Value.ToString();
                if (row.Cells[0].Value != null)
                    conversionItem.IsSelected = ((bool)row.Cells[0].Value);
                else
                    conversionItem.IsSelected = false;

                conversionItem.Output = GetOutput(row);
                attributeConversionItems.Add(conversionItem.AttributeValue, conversionItem);
            }
        }
        #endregion

        #region EventHandlers
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            IDataGridViewEditingControl evetNotify = sender as IDataGridViewEditingControl;

            // The editing control does not know its cell, so the grid's current cell locates it.
            int rowIndex = evetNotify.EditingControlDataGridView.CurrentCell.RowIndex;
            int columnIndex = evetNotify.EditingControlDataGridView.CurrentCell.ColumnIndex;
            DataGridViewCell cell = Rows[rowIndex].Cells[columnIndex];

            // Only a change of solid feature type affects another column; the detail cell to its
            // right is replaced with a list that matches the new type.
            if (cell is SolidFeatureTypeComboBox)
            {
                UpdateSolidDetailComboBox(rowIndex, columnIndex, comboBox.Text);
            }
        }
        #endregion
    }
}
