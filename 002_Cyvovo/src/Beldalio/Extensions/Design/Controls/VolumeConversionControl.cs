/*
 * Hosts a conversion-settings grid below a top/bottom surface choice and a display-by selector.
 * The constructor builds the layout and places the grid in the last row.
 * InitialConversionSettingGridView must then be called: it stores the entities and feature set,
 * fills the grid and sets the radio buttons from one representative entity. Changing the
 * display-by choice refills the grid from the stored entities, and GetConversions reads the grid
 * back, tagged with the chosen surface side.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Controls;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public partial class VolumeConversionControl : UserControl
    {
        internal class EntityRow
        {
            public DataGridView dataGridView { get; set; }
            public VolumeConversionEntity entity { get; set; }
        }

        private VolumeConversionSettingGridControl volumeGridControl;
        private QuadriFeatureSet m_FeatureSet;
        /// <summary>
        /// Kept from InitialConversionSettingGridView so a later display-by change can refill the
        /// grid; null until then.
        /// </summary>
        private Dictionary<string, VolumeConversionEntity> m_Entities;
        /// <summary>
        /// Set only when the display-by selection changes while entities are present; otherwise it
        /// keeps its default.
        /// </summary>
        public DisplayBy GridDisplayBy;

        public VolumeConversionControl()
        {
            // Must run first, because the layout panel, radio buttons and group box it creates are
            // used by the steps below.
            InitializeComponent();
            InitialTopBottomDecisionGroupBox();
            volumeGridControl = new VolumeConversionSettingGridControl();
            // Goes into the third row of the layout panel, the fixed-height row under the radio
            // group and the display-by row.
            ConversionPanelLayout.Controls.Add(volumeGridControl, 0,2);
            Width = 750;
            solidDecisionGroupBox.Width = 720;
            volumeGridControl.Dock = DockStyle.Fill;
        }

        private void InitialTopBottomDecisionGroupBox()
        {
            solidDecisionGroupBox.Text = "";
            topDecisionRadioButton.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingTopSurfaceRadioButton;
            bottomDecisionRadioButton.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingBottomSurfaceRadioButton;
            topDecisionRadioButton.Checked = true;
        }

        public void InitialConversionSettingGridView(Dictionary<string, VolumeConversionEntity> entities,
            QuadriFeatureSet featureSet, bool isReadOnly, DisplayBy displayBy)
        {
            m_Entities = entities;
            m_FeatureSet = featureSet;
            volumeGridControl.FillEntities(entities, featureSet, displayBy);
            displayByLabel.Text = Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingDisplayByLabelString;
            displayByComboBox.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxDisplayByFeatureTypeItem);
            displayByComboBox.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxDisplayByAttributeTypeItem);

            // Setting the index raises SelectedValueChanged through the handler wired in
            // InitializeComponent, and since m_Entities is already stored, that refills the grid
            // and sets GridDisplayBy. Any value other than FeatureType selects the attribute item.
            displayByComboBox.SelectedIndex = displayBy == DisplayBy.FeatureType ? 0 : 1;
            VolumeConversionEntity entity = null;
            if (displayBy == DisplayBy.Attribute)
            {
                // In attribute mode the representative entity is the one under the key
                // "Attribute"; when that key is absent, the creator is asked to build entities
                // from the feature set into m_Entities.
                if (!entities.ContainsKey("Attribute"))
                {
                    VolumeConversionEntityCreator creator = new VolumeConversionEntityCreator();
                    creator.CreateConversionEntityFromAllValidInputFeatures(m_FeatureSet, ref m_Entities);
                }
                entity = entities["Attribute"];
            }
            else
            {
                // In feature-type mode the first key that parses as an integer is used, e.g. with
                // keys "Attribute" and "42" the entity under "42" is taken; with no numeric key
                // entity stays null.
                foreach (var key in entities.Keys)
                {
                    int id;

                    if (Int32.TryParse(key, out id))
                    {
                        entity = entities[key];
                        break;
                    }
                }
            }
            // The radio buttons mirror the representative entity's SurfaceSide, and Top is the
            // default when there is no entity.
            if (entity != null)
                if (entity.SurfaceSide == SourceSurfaceSide.Top)
                    topDecisionRadioButton.Checked = true;
                else
                    bottomDecisionRadioButton.Checked = true;
            else
            {
                topDecisionRadioButton.Checked = true;
            }
            displayByComboBox.SelectedValueChanged += displayByComboBox_SelectedValueChanged;
            // Read-only mode only disables input; the grid still shows the filled entities.
            displayByComboBox.Enabled = !isReadOnly;
            solidDecisionGroupBox.Enabled = !isReadOnly;
            volumeGridControl.Enabled = !isReadOnly;
        }

        private void UpdateConversionDataGridViewByDisplayByComboBox(string displayBy)
        {
            // Before initialization, or with no entities, a selection change is ignored and
            // GridDisplayBy is left untouched.
            if (m_Entities == null || m_Entities.Count == 0)
                return;
            // The combo text is compared with the feature-type resource string; any other text
            // means attribute display.
            GridDisplayBy = displayBy == Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxDisplayByFeatureTypeItem
                ? DisplayBy.FeatureType : DisplayBy.Attribute;
            volumeGridControl.FillEntities(m_Entities, m_FeatureSet, GridDisplayBy);
        }

        public Dictionary<string, VolumeConversionEntity> GetConversions()
        {
            // Bottom is used only when its radio button is checked, otherwise Top; the grid
            // attaches this side to the settings it returns.
            var surfaceSide = bottomDecisionRadioButton.Checked ? SourceSurfaceSide.Bottom : SourceSurfaceSide.Top;

            return volumeGridControl.GetConversionSetting(surfaceSide);
        }

        
        private void displayByComboBox_SelectedValueChanged(object sender, System.EventArgs e)
        {
            UpdateConversionDataGridViewByDisplayByComboBox(displayByComboBox.Text);
        }


    }
}
