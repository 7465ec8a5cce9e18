/*
 * DataGridView base for the conversion setting grids, with six fixed columns: selection, feature
 * type, property, solid feature type, detail and designed/existing. After each cell edit it makes
 * every text box cell read-only. GetSolidDetailComboBox builds a detail list for a solid feature
 * type from a shared VolumeMaterialDetail lookup. GetOutput turns a row back into a VolumeOutput.
 * Subclasses must add cells in this column order, because the row helpers read and replace cells
 * by index.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using Resources = Cyvovo.Novapoint.Extensions.Design.Properties.Resources;
using System.Collections.Generic;
using Cyvovo.Novapoint.Extensions.Design.Misc;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public class VolumeConversionSettingGridBaseControl : DataGridView
    {
        /// <summary>
        /// Shared lookup of detail lists keyed by id, and reverse maps keyed by material name.
        /// </summary>
        protected VolumeMaterialDetail m_VolumeMaterialDetails;
        /// <summary>
        /// Written into VolumeOutput.DetailAttributeType for Cut, Fill and corridor structure layer
        /// outputs respectively.
        /// </summary>
        int MaterialNature_AttributeTypeId = 121013;
        int FillPurpose_AttributeTypeId = 121016;
        int LayerDesignation_AttributeTypeId = 121002;

        #region Constructors
        public VolumeConversionSettingGridBaseControl()
        {
            m_VolumeMaterialDetails = new VolumeMaterialDetail();

            CellEndEdit +=
           new DataGridViewCellEventHandler(
           GridView_CellEndEdit);

            // Rows come only from code such as FillValue, never from the blank new-row line.
            AllowUserToAddRows = false;
        }
        #endregion

        #region EventHandler
        private void GridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            SetReadOnlyForTextCells();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scans every text box cell in all rows after each edit, so text cells added since the
        /// last pass become read-only as well.
        /// </summary>
        private void SetReadOnlyForTextCells()
        {
            foreach (DataGridViewRow row in Rows)
            {
                foreach (var cell in row.Cells)
                {
                    if (cell is DataGridViewTextBoxCell)
                    {
                        DataGridViewTextBoxCell textCell = cell as DataGridViewTextBoxCell;
                        textCell.ReadOnly = true;
                    }
                }
            }
        }

        protected void InitialGrid()
        {
            Columns.Add("IsSelected", "");
            Columns.Add("FeatureType", Resources.VolumeToolConversionSettingComboboxDisplayByFeatureTypeItem);
            Columns.Add("Property", Resources.VolumeToolConversionSettingPropertyColumnHeader);
            Columns.Add("SolidFeatureType", Resources.VolumeToolConversionSettingSolidFeatureTypeColumnHeader);
            Columns.Add("Detail", Resources.VolumeToolConversionSettingDetailColumnHeader);
            Columns.Add("DesignedOrExisting", Resources.VolumeToolConversionSettingDesignedOrExistingColumnHeader);

            Columns[0].Width = 20;
            Columns["FeatureType"].Width = 180;
            Columns["Property"].Width = 120;
            Columns["SolidFeatureType"].Width = 135;
            Columns["Detail"].Width = 180;
            Columns["DesignedOrExisting"].Width = 105;

            // A single click opens a cell's editor, so combo boxes drop down at once and
            // EditingControlShowing fires on entry.
            EditMode = DataGridViewEditMode.EditOnEnter;
        }

        protected void UpdateSolidDetailComboBox(int rowIndex, int columnIndex, string cellText)
        {
            DataGridViewCell cell = Rows[rowIndex].Cells[columnIndex];
            // Relies on the detail column sitting directly right of the solid feature type column
            // (indexes 3 and 4).
            Rows[rowIndex].Cells[columnIndex + 1] = GetSolidDetailComboBox(cell as SolidFeatureTypeComboBox, cellText);
        }

        /// <summary>
        /// Picks the detail dictionary by comparing the text with the Cut and Fill resource
        /// strings; any other text gets the layer designation list. The first item is preselected,
        /// so an empty dictionary makes Items[0] throw. The dictionary is kept in Tag for
        /// id-to-name lookups.
        /// </summary>
        protected SolidDetailComboBox GetSolidDetailComboBox(SolidFeatureTypeComboBox cell, string cellText, int seletedItem = 0)
        {
            SolidDetailComboBox solidDetailCell = new SolidDetailComboBox();

            Dictionary<int, VolumeDetail> details = new Dictionary<int, VolumeDetail>();
            if (cellText == Resources.VolumeToolConversionSettingComboboxCutItem)
                details = m_VolumeMaterialDetails.MaterialNatures;
            else if (cellText == Resources.VolumeToolConversionSettingComboboxFillItem)
                details = m_VolumeMaterialDetails.FillPurpose;
            else
                details = m_VolumeMaterialDetails.LayerDesignation;
            solidDetailCell.Items.Clear();
            foreach (KeyValuePair<int, VolumeDetail> kv in details)
            {
                solidDetailCell.Items.Add(kv.Value.MaterialName);
            }
            solidDetailCell.Value = solidDetailCell.Items[0];
            solidDetailCell.Tag = details;

            return solidDetailCell;
        }

        protected VolumeOutput GetOutput(DataGridViewRow row)
        {
            VolumeOutput output = new VolumeOutput();
            // With no detail value, OutputType and the detail fields keep VolumeOutput's defaults.
            if (row.Cells[4].Value != null)
            {
                output.OutputType = GetOutputVolumeType(row.Cells[3].Value.ToString());
                string detailValue = row.Cells[4].Value.ToString();
                if (output.OutputType == OutputVolumeType.Cut)
                {
                    output.DetailAttributeType = MaterialNature_AttributeTypeId;
                    // The displayed name is mapped back to its id; for example, with type Fill,
                    // detail "X" gives DetailAttributeType 121016 and StringKeyFillPurpose["X"].
                    output.DetailAttributeValue = m_VolumeMaterialDetails.StringKeyMaterialNatures[detailValue];
                }
                else if (output.OutputType == OutputVolumeType.Fill)
                {
                    output.DetailAttributeType = FillPurpose_AttributeTypeId;
                    output.DetailAttributeValue = m_VolumeMaterialDetails.StringKeyFillPurpose[detailValue];
                }
                else if (output.OutputType == OutputVolumeType.CorridorStructureLayer)
                {
                    output.DetailAttributeType = LayerDesignation_AttributeTypeId;
                    output.DetailAttributeValue = m_VolumeMaterialDetails.StringKeyLayerDesignation[detailValue];
                }
            }

            // Column 5 must hold a value. Any text other than the Designed resource string counts
            // as Existing.
            output.DesignedOrExistingVolume = row.Cells[5].Value.ToString() == Resources.VolumeToolConersionSettingComboboxDesignedItem ? DesignedOrExisting.Designed : DesignedOrExisting.Existing;

            return output;
        }

        /// <summary>
        /// Text that matches none of the three resource strings falls back to Cut.
        /// </summary>
        protected OutputVolumeType GetOutputVolumeType(string type)
        {
            OutputVolumeType result = OutputVolumeType.Cut;
            if (type == Resources.VolumeToolConversionSettingComboboxCutItem)
                result = OutputVolumeType.Cut;
            else if (type == Resources.VolumeToolConversionSettingComboboxFillItem)
                result = OutputVolumeType.Fill;
            else if (type == Resources.VolumeToolConersionSettingComboboxCorridorStructureLayerItem)
                result = OutputVolumeType.CorridorStructureLayer;
            return result;
        }
        #endregion
    }
}
