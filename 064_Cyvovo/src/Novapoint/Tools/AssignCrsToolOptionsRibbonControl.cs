/*
 * Builds the ribbon chunk for the CRS-assignment tool: a "change CRS" button and a "switch
 * coordinates" button, both disabled when created. A click on switch asks the active AssignCrsTool
 * to swap coordinates. A click on change opens a modal CRS dialog seeded with the active model's
 * project CRS and writes a different chosen CRS back into the tool's options. Each options change
 * refreshes the buttons from the options' flags. On deactivation the options' transform model goes
 * to the tool for cleanup.
 */
using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using DialogResult = System.Windows.Forms.DialogResult;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    public class AssignCrsToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        protected UiRibbonButton m_ChangeButton;

        protected UiRibbonButton m_SwitchButton;
        protected UiRibbonCheckbox m_SwitchXY_Checkbox;
        protected UiRibbonItem m_SwitchXY_image;

        public AssignCrsToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.AssignCrs_Chunk);

            // The horizontal row is the chunk's single child; it later holds the change button
            // followed by a vertical column for the switch button.
            var operationsChunkRow = new UiStripLayout { LayoutDirection = UiLayoutDirection.Horisontal };
            RibbonChunkItem.RibbonChunkItems.Add(operationsChunkRow);

            var switchCoordinatesColumn = new UiStripLayout { LayoutDirection = UiLayoutDirection.Vertical };
            // Starts disabled and stays so until an options change reports ReadyToSwitch through
            // UpdateUI.
            m_SwitchButton = new UiRibbonButton(RibbonResources.SwitchCoordinates_SwitchLables, "SwitchXYButton")
            {
                SvgImage = ConfigurationResources.ImportToolsSwitchXY_svg,
                SvgDisabledImage = ConfigurationResources.ImportToolsSwitchXY_inactive_svg,
                TextContentRelation = UiTextContentRelation.TextCenterImage,
                Enabled = false,
                SuperToolTip = new SuperToolTip(RibbonResources.SwitchCoordinates_SwitchButtonTooltip,
                                                RibbonResources.SwitchCoordinates_SwitchButtonTooltipDesc)
            };
            // The handler attached here is the checkbox-named one, which, like the button-named
            // handler, calls SwitchCoordinates on the tool when it is an AssignCrsTool.
            m_SwitchButton.Clicked += m_SwitchXY_Checkbox_Click;
            switchCoordinatesColumn.RibbonChunkItems.Add(m_SwitchButton);

            m_ChangeButton = new UiRibbonButton(RibbonResources.SetCrs_ChangeButton, "ChangeCRSButton")
            {
                SvgImage = ConfigurationResources.ExportImportToolsChangeCRS_svg,
                SvgDisabledImage = ConfigurationResources.ExportImportToolsChangeCRS_inactive_svg,
                Enabled = false,
                TextContentRelation = UiTextContentRelation.TextCenterImage,
                Tooltip = RibbonResources.SetCrs_ChangeButtonTooltip,
                SuperToolTip = new SuperToolTip(RibbonResources.SetCrs_ChangeButtonTooltipTitle,
                                                RibbonResources.SetCrsInput_ChangeButtonTooltip)
            };
            m_ChangeButton.Clicked += m_ChangeButton_Click;

            // Adding the change button before the column places it first in the row.
            operationsChunkRow.RibbonChunkItems.Add(m_ChangeButton);
            operationsChunkRow.RibbonChunkItems.Add(switchCoordinatesColumn);
        }

        public override void OnToolActivated()
        {
        }

        public override void OnToolDeactivated()
        {
            // Cleanup runs only when both the tool and the options have the expected types;
            // otherwise deactivation does nothing.
            var assignTool = Tool as AssignCrsTool;
            if (assignTool == null)
            {
                return;
            }

            var opt = Options as AssignCrsToolOptions;
            if (opt == null)
            {
                return;
            }

            assignTool.CleanupModel(opt.TransformModel);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(AssignCrsToolOptions); }
        }

        #region Ribbon Button Event Handlers

        private void m_SwitchButton_Click(object sender, EventArgs e)
        {
            var assignTool = Tool as AssignCrsTool;
            assignTool?.SwitchCoordinates();
        }

        private void m_ChangeButton_Click(object sender, EventArgs e)
        {
            var assignTool = Tool as AssignCrsTool;
            if (assignTool == null)
            {
                return;
            }

            var opt = assignTool.Options as AssignCrsToolOptions;

            // An empty CrsData makes sure ShowCrsInfoForm gets a non-null input, so the dialog
            // always opens instead of returning null at once.
            if (opt.InputCrs == null)
            {
                opt.InputCrs = new CrsData();
            }

            var crsInformation = ShowCrsInfoForm(opt.InputCrs);

            // A cancelled dialog returns the same input object, so the IsEqual check filters out
            // both cancel and picking an equal CRS; only a real change sets the flags.
            if (crsInformation != null && !crsInformation.IsEqual(opt.InputCrs))
            {
                opt.InputCrs = crsInformation;
                opt.HasUserDefinedCrs = true;
                opt.IsChanged = true;
            }
        }

        public Cyvovo.Core.CoordinateOperations.ICrsData ShowCrsInfoForm(Cyvovo.Core.CoordinateOperations.ICrsData inputCrs)
        {
            if (inputCrs == null)
            {
                return null;
            }

            // The dialog compares the active model's project CRS against the CRS being edited.
            var crs = Novapoint.CurrentBinder.ActiveModel.Project.CRS;

            var crsInformationForm = new CrsInformationForm(crs, inputCrs);

            // The modal dialog is owned by the main form; OK yields the form's InputCrs and any
            // other result yields the unchanged input.
            var result = crsInformationForm.ShowDialog(ApplicationBase.Instance.MainForm);
            if (result == DialogResult.OK)
            {
                var resultCrs = crsInformationForm.InputCrs;
                return resultCrs;
            }
            return inputCrs;
        }

        private void m_SwitchXY_Checkbox_Click(object sender, EventArgs e)
        {
            var assignTool = Tool as AssignCrsTool;
            assignTool?.SwitchCoordinates();
        }

        #endregion

        #region Private methods

        protected override void Options_Changed(object sender, EventArgs e)
        {
            // The base handler runs first, then the buttons are refreshed from the current
            // options.
            base.Options_Changed(sender, e);
            UpdateUI(Options as AssignCrsToolOptions);
        }

        /// <summary>
        /// Updates the user interface
        /// </summary>
        /// <param name="options">Tool options</param>
        private void UpdateUI(AssignCrsToolOptions options)
        {
            // The switch button's checked state mirrors SwitchMark, and its enabled state mirrors
            // ReadyToSwitch.
            m_SwitchButton.Enabled = options.ReadyToSwitch;
            m_SwitchButton.Checked = options.SwitchMark;
            m_ChangeButton.Enabled = options.CanChangeCrs;
        }

        #endregion
    }
}
