/*
 * Shows one grid row per volume conversion entity and writes the user's choices back into those
 * entities. FillEntities builds the rows and gives each row a hidden
 * VolumeConversionAttributeSettingControl at the same index in attributeViews, so that list must
 * stay parallel to Rows. When an attribute other than the none item is picked, the row's checkbox
 * and output cells become plain text cells and the row grows to show its child control. Picking
 * the none item rebuilds the editable cells and shrinks the row again. rowCurrent records the
 * expanded rows, and the scroll and paint handlers use it to show and place the children.
 * GetConversionSetting reads the rows back into the entity dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Beldalio.Extensions.Design.Controls;
namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    /// <summary>
    /// Cells are addressed by position: 0 is the selection checkbox, 1 the feature text, 2 the
    /// attribute choice, 3 the solid feature type, 4 the detail and 5 designed or existing.
    /// </summary>
    public class VolumeConversionSettingGridControl : VolumeConversionSettingGridBaseControl
    {
        /// <summary>
        /// Index i holds the child control for row i; RowPostPaint and ShowChildView index it by
        /// row index.
        /// </summary>
        private List<VolumeConversionAttributeSettingControl> attributeViews;
        private QuadriFeatureSet m_FeatureSet = null;
        /// <summary>
        /// Keyed by entity key; GetConversionSetting adds missing rows' entities here and returns
        /// this same dictionary.
        /// </summary>
        private Dictionary<string, VolumeConversionEntity> m_Entities = null;

        /// <summary>
        /// Row indices whose attribute choice expanded them; the scroll handler re-shows or hides
        /// only these rows.
        /// </summary>
        internal List<int> rowCurrent = new List<int>();
        internal int rowDefaultHeight = 22;
        /// <summary>
        /// RowPostPaint sets a visible row's divider to this minus rowDefaultHeight, so 150 - 22
        /// gives 128 pixels for the child control.
        /// </summary>
        internal int rowExpandedHeight = 150;
        internal int rowDefaultDivider = 0;
        internal int rowExpandedDivider = 128;//not used right now but can be used if want to dynamic change the row height
        internal int rowDividerMargin = 5;

        /// <summary>
        /// Always the first item of every attribute combobox; choosing it returns a row to its
        /// collapsed, editable form.
        /// </summary>
        private string m_NoneItem = Resources.VolumeToolConversionSettingComboboxNoneItem;
        
        public VolumeConversionSettingGridControl()
        {
            Width = 750;
            Height = 300;
            // The header lookups by column name further down rely on the columns that exist after
            // this call.
            InitialGrid();
            this.RowPostPaint += gridView_RowPostPaint;
            this.Scroll += gridView_Scroll;
            attributeViews = new List<VolumeConversionAttributeSettingControl>();
            this.RowHeadersVisible = false;
            // Header BackColor settings only take effect in WinForms when visual styles are off
            // for headers.
            this.EnableHeadersVisualStyles = false;
            this.Columns["FeatureType"].HeaderCell.Style.BackColor = Color.LightGreen;
            this.Columns["Property"].HeaderCell.Style.BackColor = Color.LightGreen;
            this.Columns["SolidFeatureType"].HeaderCell.Style.BackColor = Color.LightSteelBlue;
            this.Columns["Detail"].HeaderCell.Style.BackColor = Color.LightSteelBlue;
            this.Columns["DesignedOrExisting"].HeaderCell.Style.BackColor = Color.LightSteelBlue;
            this.EditingControlShowing += gridView_EditingControlShowing;
        }
        /// <summary>
        /// Rebuilds the grid from scratch; displayBy picks either one row per feature type or a
        /// single row for the "Attribute" entity.
        /// </summary>
        public void FillEntities(Dictionary<string, VolumeConversionEntity> entities, QuadriFeatureSet featureSet, DisplayBy displayBy)
        {
            Rows.Clear();
            rowCurrent.Clear();
            // Old children are hidden before the list is cleared; new ones are created after the
            // rows exist.
            foreach (VolumeConversionAttributeSettingControl attr in attributeViews)
            {
                attr.Visible = false;
            }
            attributeViews.Clear();

            m_FeatureSet = featureSet;
            m_Entities = entities;
            if (displayBy == DisplayBy.FeatureType)
            {
                foreach (var entity in m_Entities)
                {
                    // The entry under the attribute-type display key belongs to the other mode and
                    // gets no row here.
                    if (entity.Key == Resources.VolumeToolConversionSettingComboboxDisplayByAttributeTypeItem)
                        continue;
                    InitialConverionDataGridViewDisplay(entity.Value);
                }
            }
            else
            {
                if (!m_Entities.ContainsKey("Attribute"))
                {
                    VolumeConversionEntityCreator veCreator = new VolumeConversionEntityCreator();
                    // m_Entities is passed by ref, so the creator may add the "Attribute" entry or
                    // replace the dictionary itself.
                    veCreator.CreateConversionEntityFromAllValidInputFeatures(m_FeatureSet, ref m_Entities);
                }
                InitialConverionDataGridViewDisplay(m_Entities["Attribute"]);
            }
            // One hidden child per row, added only after all rows exist, keeps attributeViews
            // index-aligned with Rows.
            foreach (DataGridViewRow row in Rows)
            {
                VolumeConversionAttributeSettingControl attribControl = new VolumeConversionAttributeSettingControl();
                attribControl.Visible = false;
                attributeViews.Add(attribControl);
                Controls.Add(attribControl);
            }
        }
        /// <summary>
        /// Builds one six-cell row for an entity and stores the entity in row.Tag for later
        /// handlers.
        /// </summary>
        private void InitialConverionDataGridViewDisplay(VolumeConversionEntity entity)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.Cells.Add(new DataGridViewCheckBoxCell());
            row.Cells[0].Value = entity.IsSelected;

            string featureType = null;
            if (entity.Key == Resources.VolumeToolConversionSettingComboboxDisplayByAttributeTypeItem)
                featureType = entity.Key;
            else
            {
                // Any key other than the attribute-type display key must parse as an integer
                // feature type ID, or Convert throws.
                int featureTypeID = Convert.ToInt32(entity.Key);
                featureType = m_FeatureSet.GetItemFromIndex(0).Project.FeatureTypes[featureTypeID].Name;
            }
            string featureCellValue = "";
            if (featureType == Resources.VolumeToolConversionSettingComboboxDisplayByAttributeTypeItem)
                featureCellValue += Resources.VolumeToolConversionSettingVariousFeatureTypesCellString;
            else
                featureCellValue += featureType;
            // For a feature type named "Road" with FeatureAmount 12 the cell reads "Road(12)".
            featureCellValue += ("(" + entity.FeatureAmount.ToString() + ")");
            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = featureCellValue;
            row.Cells.Add(cell);
            var attributeTypeCell = new AttributeComboBox();
            attributeTypeCell.Items.Add(m_NoneItem);
            Dictionary<string, int> attributeTypeDic = new Dictionary<string, int>();
            // Keys that do not parse as integers go into the list as they are; integer keys become
            // attribute type names, and only when the entity key is also a feature type ID.
            foreach (var commonAttribute in entity.CommonAttributes)
            {
                int attributeTypeID = 0;
                if (!int.TryParse(commonAttribute.Key, out attributeTypeID))
                {
                    attributeTypeCell.Items.Add(commonAttribute.Key);
                }
                else
                {
                    int inputFeatureTypeID = 0;
                    if (int.TryParse(entity.Key, out inputFeatureTypeID))
                    {
                        var feaureType = m_FeatureSet.Project.GetCompleteFeatureTypeSet().GetItemFromID(inputFeatureTypeID) as QuadriFeatureTypeItem;
                    
                        QuadriAttributeType attributeType = feaureType.AttributeTypes.Find(attributeTypeID);
                        attributeTypeCell.Items.Add(attributeType.Name);
                    
                        // Maps each displayed attribute name back to its ID; GetConversionSetting
                        // and the child control use it to find the entity's setting by name.
                        attributeTypeDic.Add(attributeType.Name, attributeTypeID);
                    }
                }

                // Set inside the loop, so with no common attributes the Tag stays unset.
                attributeTypeCell.Tag = attributeTypeDic;
            }
            // Each row starts on the none item, i.e. collapsed.
            attributeTypeCell.Value = attributeTypeCell.Items[0];
            row.Cells.Add(attributeTypeCell);

            // A missing output is filled with defaults on the entity itself, so later reads see
            // Cut, Existing and detail 121040.
            if (entity.Output == null)
            {
                entity.Output = new VolumeOutput();
                entity.Output.OutputType = OutputVolumeType.Cut;
                entity.Output.DetailAttributeValue = 121040;
                entity.Output.DesignedOrExistingVolume = DesignedOrExisting.Existing;
            }
            var selectOperationCell = new SolidFeatureTypeComboBox();
            selectOperationCell.Value = entity.Output.OutputType.ToString();
            row.Cells.Add(selectOperationCell);

            var detailCell = new SolidDetailComboBox();
            // The instance created on the previous line is replaced by the one
            // GetSolidDetailComboBox returns for this output type.
            detailCell = GetSolidDetailComboBox(selectOperationCell, entity.Output.OutputType.ToString(), entity.Output.DetailAttributeValue);
            
            detailCell.Value = GetDetailValueFromOutput(entity.Output);
            row.Cells.Add(detailCell);

            var designedOrExistingCell = new DesignedOrExistingComboBox();
            designedOrExistingCell.Value = entity.Output.DesignedOrExistingVolume == DesignedOrExisting.Designed ? Resources.VolumeToolConersionSettingComboboxDesignedItem : Resources.VolumeToolConersionSettingComboboxExistingItem;
            designedOrExistingCell.Style = row.DefaultCellStyle;
            // This later assignment wins, so the cell keeps the enum name rather than the resource
            // text set above.
            designedOrExistingCell.Value = entity.Output.DesignedOrExistingVolume.ToString();
            row.Cells.Add(designedOrExistingCell);
            row.Tag = entity;

            Rows.Add(row);
        }
        /// <summary>
        /// Picks the detail dictionary by output type and returns the name for the stored detail
        /// value, falling back to that type's default key. For example, a Fill output whose value
        /// is not in FillPurpose returns the name stored under 121014; the default key must be
        /// present or the lookup throws.
        /// </summary>
        private string GetDetailValueFromOutput(VolumeOutput output)
        {
            Dictionary<int, VolumeDetail> details = new Dictionary<int, VolumeDetail>();
            int defaultValue = 0;
            if (output.OutputType == OutputVolumeType.Cut)
            {
                details = m_VolumeMaterialDetails.MaterialNatures;
                defaultValue = 121040;
            }
            else if (output.OutputType == OutputVolumeType.Fill)
            {
                details = m_VolumeMaterialDetails.FillPurpose;
                defaultValue = 121014;
            }
            else
            {
                details = m_VolumeMaterialDetails.LayerDesignation;
                defaultValue = 121003;
            }

            string detailValue = "";
            if (details.ContainsKey(output.DetailAttributeValue))
                detailValue = details[output.DetailAttributeValue].MaterialName;
            else
                detailValue = details[defaultValue].MaterialName;
            return detailValue;
        }
        /// <summary>
        /// Expanding sets height 150 and a divider sized from the child's row count; collapsing
        /// restores 22 and 0. The child's visibility follows the flag either way.
        /// </summary>
        private void ShowChildView(int rowIndex, bool isVisible)
        {
            if (!isVisible)
            {
                Rows[rowIndex].Height = rowDefaultHeight;
                Rows[rowIndex].DividerHeight = rowDefaultDivider;
            }
            else
            {
                Rows[rowIndex].Height = rowExpandedHeight;
                // A child with 4 rows gives 22 * 4 = 88 here; RowPostPaint later resets the
                // divider from the row height while the child is visible.
                Rows[rowIndex].DividerHeight = rowDefaultHeight * attributeViews[rowIndex].RowCount;
            }
            attributeViews[rowIndex].Visible = isVisible;
        }

        /// <summary>
        /// Re-shows the child of the current row if that row is expanded; an empty grid has no
        /// current row, hence the early return.
        /// </summary>
        private void gridView_SelectionChanged(object sender, EventArgs e)
        {
            if (RowCount == 0)
                return;
            if (rowCurrent.Contains(CurrentRow.Index))
            {
                attributeViews[CurrentRow.Index].Visible = true;
            }
        }
        private void gridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox != null)
            {
                // The grid can reuse the same editing ComboBox for many cells, so the handler is
                // removed before it is added to keep it from firing more than once.
                comboBox.SelectedValueChanged -= comboBox_SelectedIndexChanged;
                comboBox.SelectedValueChanged += comboBox_SelectedIndexChanged;
            }
        }
        /// <summary>
        /// Reacts to combobox edits: column 2 expands or collapses the row, column 3 refreshes the
        /// detail choices.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            IDataGridViewEditingControl control = sender as IDataGridViewEditingControl;
            int rowIndex = control.EditingControlDataGridView.CurrentCell.RowIndex;
            int coluIndex = control.EditingControlDataGridView.CurrentCell.ColumnIndex;
            DataGridViewCell cell = Rows[rowIndex].Cells[coluIndex];
            if (cell is AttributeComboBox)
            {
                // Cell 3 is still a combobox only while the row is collapsed, so the current
                // output is saved into the entity before the cells are replaced.
                if (Rows[rowIndex].Cells[3] is SolidFeatureTypeComboBox)
                {
                    VolumeConversionEntity entity = Rows[rowIndex].Tag as VolumeConversionEntity;
                    entity.Output = GetOutput(Rows[rowIndex]);
                    Rows[rowIndex].Tag = entity;
                }
                VolumeConversionEntity newEntity = Rows[rowIndex].Tag as VolumeConversionEntity;
                VolumeOutput defaultOutput = newEntity.Output;
                if (comboBox.Text != m_NoneItem)
                {
                    AttributeComboBox attributeTypeItem = cell as AttributeComboBox;
                    VolumeConversionEntity entity = Rows[rowIndex].Tag as VolumeConversionEntity;
                    Dictionary<string, int> attributeTypeDic = attributeTypeItem.Tag as Dictionary<string, int>;

                    // The checkbox and output cells become plain text while the child control
                    // handles the settings; GetConversionSetting uses the non-checkbox cell 0 to
                    // spot these rows.
                    Rows[rowIndex].Cells[0] = new DataGridViewTextBoxCell();
                    Rows[rowIndex].Cells[0].ReadOnly = true;
                    Rows[rowIndex].Cells[3] = new DataGridViewTextBoxCell();
                    Rows[rowIndex].Cells[4] = new DataGridViewTextBoxCell();
                    Rows[rowIndex].Cells[5] = new DataGridViewTextBoxCell();
                    attributeViews[rowIndex].FillValue(entity, m_FeatureSet, attributeTypeDic, comboBox.Text, defaultOutput);
                    ShowChildView(cell.RowIndex, true);
                    // Marks the row for the scroll handler.
                    rowCurrent.Add(rowIndex);
                }
                else
                {
                    // The rebuilt checkbox is always checked, whatever it held before expansion.
                    Rows[rowIndex].Cells[0] = new DataGridViewCheckBoxCell();
                    Rows[rowIndex].Cells[0].Value = true;
                    Rows[rowIndex].Cells[0].ReadOnly = false;

                    SolidFeatureTypeComboBox selectOperationCell = new SolidFeatureTypeComboBox();
                    selectOperationCell.Value = defaultOutput.OutputType.ToString();
                    Rows[rowIndex].Cells[3] = selectOperationCell;


                    SolidDetailComboBox detailCell = new SolidDetailComboBox();
                    detailCell = GetSolidDetailComboBox(selectOperationCell, defaultOutput.OutputType.ToString(), 0);
                    Dictionary<int, VolumeDetail> details = detailCell.Tag as Dictionary<int, VolumeDetail>;
                    // The saved DetailAttributeValue is looked up directly in the new combobox's
                    // detail dictionary, with no fallback key.
                    detailCell.Value = details[defaultOutput.DetailAttributeValue].MaterialName;
                    Rows[rowIndex].Cells[4] = detailCell;

                    DesignedOrExistingComboBox designedOrExistingCell = new DesignedOrExistingComboBox();
                    designedOrExistingCell.Value = Resources.VolumeToolConersionSettingComboboxExistingItem;
                    Rows[rowIndex].Cells[5] = designedOrExistingCell;

                    ShowChildView(cell.RowIndex, false);
                    rowCurrent.Remove(cell.RowIndex);
                }
            }
            else if (cell is SolidFeatureTypeComboBox)
            {
                // Passes the newly chosen type text so column 4's choices can follow it.
                UpdateSolidDetailComboBox(rowIndex, coluIndex, comboBox.Text);
            }
        }

        /// <summary>
        /// Treats e.NewValue as the first visible row and keeps children shown for the 12 rows from
        /// it on. For example, NewValue 3 shows rows 3 to 14 and collapses an expanded row 15,
        /// which stays in rowCurrent and expands again when scrolled back.
        /// </summary>
        private void gridView_Scroll(object sender, ScrollEventArgs e)
        {
            foreach (int current in rowCurrent)
            {
                if (current < e.NewValue || current > (e.NewValue + 11))
                    ShowChildView(current, false);
                else
                    ShowChildView(current, true);
            }
        }
        private void gridView_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Relies on FillEntities having made exactly one child per row.
            var child = attributeViews[e.RowIndex];
            VolumeConversionSettingGridControl grid = (VolumeConversionSettingGridControl)sender;
            if (child.Visible)
            {
                int validHeight = 0;
                // With the expanded height 150 this gives 128; the child sits 5 pixels inside that
                // area below the 22-pixel cell line, and is 128 - 10 = 118 pixels tall.
                validHeight = grid.Rows[e.RowIndex].Height - rowDefaultHeight;
                grid.Rows[e.RowIndex].DividerHeight = validHeight;
                child.Location = new Point(e.RowBounds.Left + 5, e.RowBounds.Top + rowDefaultHeight + 5);
                child.Width = e.RowBounds.Right - 5;
                child.Height = validHeight - 10;
                child.AutoScrollOffset = new Point(e.RowBounds.Left + 5, e.RowBounds.Top + rowDefaultHeight + 5);
            }
        }

        /// <summary>
        /// Writes every row back into m_Entities, stamping each entity with the given surface side,
        /// and returns that dictionary.
        /// </summary>
        public Dictionary<string, VolumeConversionEntity> GetConversionSetting(SourceSurfaceSide side)
        {
            for (int i = 0; i < RowCount; i++)
            {
                DataGridViewRow row = Rows[i];
                if (row == null)
                    continue;
                DataGridViewCell selectedCell = row.Cells[0];
                
                var settingEntity = row.Tag as VolumeConversionEntity;
                VolumeConversionEntity entity = null;
                // A row whose entity key is absent from the dictionary has its Tag entity added
                // under that key.
                if (m_Entities.ContainsKey(settingEntity.Key))
                {
                    entity = m_Entities[settingEntity.Key];
                }
                else 
                {
                    entity = settingEntity;
                    m_Entities.Add(entity.Key, entity);
                }
                    
                if (entity == null)
                    continue;
                entity.SurfaceSide = side;
                // Checkbox rows are collapsed: their selection and output cells hold the settings.
                if (selectedCell is DataGridViewCheckBoxCell)
                {
                    DataGridViewCheckBoxCell tmpCell = selectedCell as DataGridViewCheckBoxCell;
                    entity.IsSelected = (bool)tmpCell.Value;
                    entity.Output = GetOutput(row);
                    continue;
                }
                else
                {
                    // Expanded rows are deselected and take their settings from the child control
                    // instead.
                    entity.IsSelected = false;
                    string strType = row.Cells[2].Value.ToString();
                    Dictionary<string, AttributeConversionItem> settingItems = new Dictionary<string, AttributeConversionItem>();
                    // Non-numeric attribute keys are stored under the displayed text; numeric ones
                    // are found through the name-to-ID map in cell 2's Tag, converted back to the
                    // string key.
                    if(entity.CommonAttributes.ContainsKey(strType))
                        settingItems = entity.CommonAttributes[strType];
                    else
                    {
                        Dictionary<string, int> dic = row.Cells[2].Tag as Dictionary<string, int>;
                        settingItems = entity.CommonAttributes[dic[strType].ToString()];
                    }
                    // The child control receives the entity's own setting dictionary by ref to
                    // write its choices into.
                    attributeViews[i].GetConversionAttribute(ref settingItems);
                }
            }
            return m_Entities;
        }
    }
}
