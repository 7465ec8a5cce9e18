/*
 * Ribbon chunk with an editable unit text box for the comparison elevation of the volume creator
 * tool. While the tool is active, it follows the shared VolumeCreatorToolOptions. The box is
 * enabled only when ComparisonInputType is Elevation and always shows the stored
 * ComparisonElevation. Edits in the box are written to Options.ComparisonElevation. Activation
 * adds the option and text subscriptions and deactivation removes them, so the two calls must stay
 * paired.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorComparisonElevationRibbonControl : RibbonToolOptionsControl
    {
        #region Ui
        private UiRibbonUnitTextBox comparisonElevationComboBox;
        private UiRibbonLabel elevationLabel;
        #endregion

        #region Constructor
        public VolumeCreatorComparisonElevationRibbonControl()
        {
            // The empty chunk assigned here is replaced by the horizontal layout that holds the
            // text box.
            RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout topLabel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Center

            };
            RibbonChunkItem = topLabel;
            elevationLabel = new UiRibbonLabel(RibbonResources.VolumeCreatorElevationLabel);
            comparisonElevationComboBox = new UiRibbonUnitTextBox("ComparisonElevationComboBox")
            {
                Caption = RibbonResources.VolumeCreatorElevationLabel + ":",
                DisplaySize = new System.Drawing.Size(50, 22),
                Editable = true
            };

            topLabel.RibbonChunkItems.Add(comparisonElevationComboBox);
            
        }
        #endregion

        #region Events
        /// <summary>
        /// Options_Changed is attached before NotifyChange is raised, so the enabled state is set
        /// from the current ComparisonInputType right away. The text handler is attached after that
        /// initial sync.
        /// </summary>
        public override void OnToolActivated()
        {
            Options.Changed += Options_Changed;
            Options.NotifyChange();
            comparisonElevationComboBox.TextChanged += comparisonElevation_Changed;
            UpdateUI();
        }

        /// <summary>
        /// Removes the same two handlers OnToolActivated added, so an inactive tool neither reacts
        /// to option changes nor writes typed text into the options.
        /// </summary>
        public override void OnToolDeactivated()
        {
            Options.Changed -= Options_Changed;
            comparisonElevationComboBox.TextChanged -= comparisonElevation_Changed;
        }

        /// <summary>
        /// Stores the unit value parsed from the box as the comparison elevation.
        /// </summary>
        private void comparisonElevation_Changed(object sender, System.EventArgs e)
        {
            Options.ComparisonElevation = comparisonElevationComboBox.QuadriUnitValue;
        }

        public override System.Type ToolOptionsType => typeof(VolumeCreatorToolOptions);
        public VolumeCreatorToolOptions Options
        {
            get => (VolumeCreatorToolOptions)base.Options;
            set => base.Options = value;
        }
        #endregion

        #region Private Functions
        private void EnableControl()
        {
            elevationLabel.Enabled = true;
            comparisonElevationComboBox.Enabled = true;
            UpdateUI();
        }

        private void DisableControl()
        {
            elevationLabel.Enabled = false;
            comparisonElevationComboBox.Enabled = false;
        }

        /// <summary>
        /// Raised on any options change, including a switch made by
        /// VolumeCreatorComparisonInputTypeRibbonControl. Elevation enables the box and Surfaces
        /// disables it. In both cases the displayed value is refreshed from the options.
        /// </summary>
        protected override void Options_Changed(object sender, System.EventArgs e)
        {
            if(Options.ComparisonInputType == VolumeCreatorToolOptions.InputType.Elevation)
                EnableControl();
            else
                DisableControl();
            UpdateUI();
        }

        /// <summary>
        /// The options are the source of the displayed value. This copies ComparisonElevation into
        /// the box.
        /// </summary>
        private void UpdateUI()
        {
            comparisonElevationComboBox.QuadriUnitValue = Options.ComparisonElevation;
        }
        #endregion
    }
}
