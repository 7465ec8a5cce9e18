/*
 * Ribbon chunk with a two-item radio group that chooses whether the comparison side of the volume
 * uses surfaces or a fixed elevation. The first item added, index 0, stands for Surfaces and the
 * second, index 1, for Elevation. On activation the group shows the stored ComparisonInputType.
 * Choosing an item writes the matching input type and raises NotifyChange. The comparison
 * elevation control reacts to that by enabling or disabling its box.
 */
using System;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorComparisonInputTypeRibbonControl : RibbonToolOptionsControl
    {
        #region Ui
        private UiRibbonRadioButtonGroup comparisonTypeRadioButtonGroup;
        private UiRibbonGalleryButton surfaceItem;
        private UiRibbonGalleryButton elevationItem;
        #endregion

        #region Constructor

        public VolumeCreatorComparisonInputTypeRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout topLabel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Center

            };
            RibbonChunkItem = topLabel;
            // Each instance names the group and its two items with new GUID strings, so the names
            // never repeat between instances.
            comparisonTypeRadioButtonGroup = new UiRibbonRadioButtonGroup(Guid.NewGuid().ToString());
            surfaceItem = new UiRibbonGalleryButton("", Guid.NewGuid().ToString());
            elevationItem = new UiRibbonGalleryButton("", Guid.NewGuid().ToString());
            comparisonTypeRadioButtonGroup.RibbonChunkItems.Add(surfaceItem);
            comparisonTypeRadioButtonGroup.RibbonChunkItems.Add(elevationItem);
            topLabel.RibbonChunkItems.Add(comparisonTypeRadioButtonGroup);
        }

        #endregion

        #region Events


        /// <summary>
        /// The selection is restored before the handler is attached, so the restore does not run
        /// comparisonTypeComboBox_Changed. Without options, index 0, Surfaces, is selected.
        /// </summary>
        public override void OnToolActivated()
        {
            comparisonTypeRadioButtonGroup.Enabled = true;
            if (Options != null)
            {
                comparisonTypeRadioButtonGroup.SelectedItem = (Options.ComparisonInputType ==
                                                               VolumeCreatorToolOptions.InputType.Surfaces) ? 0 : 1;
            }
            else
            {
                comparisonTypeRadioButtonGroup.SelectedItem = 0;
            }

            comparisonTypeRadioButtonGroup.SelectedItemChanged += comparisonTypeComboBox_Changed;
            comparisonTypeRadioButtonGroup.NotifyReset();
        }

        /// <summary>
        /// Detaches the selection handler that OnToolActivated attached.
        /// </summary>
        public override void OnToolDeactivated()
        {
            comparisonTypeRadioButtonGroup.SelectedItemChanged -= comparisonTypeComboBox_Changed;
        }

        #endregion

        #region Triggers
        /// <summary>
        ///     Trigger the comparison input type selection changed event
        /// </summary>
        private void comparisonTypeComboBox_Changed(object sender, System.EventArgs e)
        {
            // Index 0 selects Surfaces and every other index selects Elevation. The options are
            // then told they changed, so VolumeCreatorComparisonElevationRibbonControl
            // re-evaluates whether its box is enabled.
            Options.ComparisonInputType = (comparisonTypeRadioButtonGroup.SelectedItem == 0) ? VolumeCreatorToolOptions.InputType.Surfaces : VolumeCreatorToolOptions.InputType.Elevation;
            Options.NotifyChange();
        }
        #endregion

        public override System.Type ToolOptionsType => typeof(VolumeCreatorToolOptions);
        public VolumeCreatorToolOptions Options
        {
            get => (VolumeCreatorToolOptions)base.Options;
            set => base.Options = value;
        }
    }
}
