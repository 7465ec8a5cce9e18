/*
 * Ribbon chunk with an editable unit text box for the base elevation of the volume creator tool.
 * While the tool is active, the control listens to the shared VolumeCreatorToolOptions. It enables
 * the box only when BaseInputType is Elevation and shows the stored BaseElevation in it. Text
 * typed into the box is written back to Options.BaseElevation. OnToolActivated adds these
 * subscriptions and OnToolDeactivated removes them, so the two calls must stay paired.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorBaseElevationRibbonControl : RibbonToolOptionsControl
    {
        #region Ui
        private UiRibbonUnitTextBox baseElevationComboBox;
        private UiRibbonLabel elevationLabel;
        #endregion

        #region Constructor

        public VolumeCreatorBaseElevationRibbonControl()
        {
            // The empty chunk assigned here is replaced two lines later by the horizontal layout
            // that holds the text box.
            RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout topLabel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Center

            };
            RibbonChunkItem = topLabel;
            elevationLabel = new UiRibbonLabel(RibbonResources.VolumeCreatorElevationLabel);
            baseElevationComboBox = new UiRibbonUnitTextBox("BaseElevationComboBox")
            {
                Caption = RibbonResources.VolumeCreatorElevationLabel + ":",
                DisplaySize = new System.Drawing.Size(50, 22),
                Editable = true
            };

            topLabel.RibbonChunkItems.Add(baseElevationComboBox);

            
        }
        #endregion

        #region Events
        /// <summary>
        /// Options.Changed is subscribed before NotifyChange is raised, so Options_Changed runs at
        /// once and sets the enabled state from the current BaseInputType. The text box handler is
        /// attached only after that.
        /// </summary>
        public override void OnToolActivated()
        {
            Options.Changed += Options_Changed;
            Options.NotifyChange();
            baseElevationComboBox.TextChanged += Elevation_Changed;
            UpdateUI();
        }


        /// <summary>
        /// Converts the box content to a unit value through QuadriUnitValue and stores it as the
        /// base elevation.
        /// </summary>
        private void Elevation_Changed(object sender, System.EventArgs e)
        {
            Options.BaseElevation = baseElevationComboBox.QuadriUnitValue;
        }

        /// <summary>
        /// Removes exactly the two handlers added in OnToolActivated. Leaving either attached would
        /// let an inactive tool keep reacting to option or text changes.
        /// </summary>
        public override void OnToolDeactivated()
        {
            Options.Changed -= Options_Changed;
            baseElevationComboBox.TextChanged -= Elevation_Changed;
        }
        #endregion

        public override System.Type ToolOptionsType => typeof(VolumeCreatorToolOptions);
        public VolumeCreatorToolOptions Options
        {
            get => (VolumeCreatorToolOptions)base.Options;
            set => base.Options = value;
        }

        #region Private Functions
        private void EnableControl()
        {
            elevationLabel.Enabled = true;
            baseElevationComboBox.Enabled = true;
            UpdateUI();
        }

        private void DisableControl()
        {
            elevationLabel.Enabled = false;
            baseElevationComboBox.Enabled = false;
        }

        /// <summary>
        /// Runs whenever the options announce a change, for example after
        /// VolumeCreatorBaseInputTypeRibbonControl switches BaseInputType. Elevation enables the
        /// box and any other input type disables it. The box is then refreshed from the options in
        /// either case.
        /// </summary>
        protected override void Options_Changed(object sender, System.EventArgs e)
        {           
            if(Options.BaseInputType == VolumeCreatorToolOptions.InputType.Elevation)
                EnableControl();
            else
                DisableControl();
            UpdateUI();
        }

        /// <summary>
        /// Pushes the model value into the box, so the options stay the source of the displayed
        /// elevation.
        /// </summary>
        private void UpdateUI()
        {
            baseElevationComboBox.QuadriUnitValue = Options.BaseElevation;
        }
        #endregion
    }
}
