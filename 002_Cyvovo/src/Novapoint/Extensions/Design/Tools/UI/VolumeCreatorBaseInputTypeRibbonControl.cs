/*
 * Ribbon chunk with a two-item radio group that chooses whether the volume base comes from
 * surfaces or from a fixed elevation. The first item added, index 0, stands for Surfaces and the
 * second, index 1, for Elevation. On activation the group shows the stored BaseInputType. Choosing
 * an item writes the matching input type to the options and raises NotifyChange. Controls that
 * listen to the options, such as the base elevation box, can then enable or disable themselves.
 */
using System;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorBaseInputTypeRibbonControl : RibbonToolOptionsControl
    {
        #region Ui
        private UiRibbonRadioButtonGroup baseTypeRadioButtonGroup;
        private UiRibbonGalleryButton surfaceItem;
        private UiRibbonGalleryButton elevationItem;
        #endregion

        #region Constructor

        public VolumeCreatorBaseInputTypeRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout topLabel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Horizontal,
                ItemSpacing = 2,
                ItemJustification = UiItemJustification.Center
            };
            RibbonChunkItem = topLabel;
            // The group and both items get a fresh GUID string as their name, so every instance of
            // this control uses distinct names.
            baseTypeRadioButtonGroup = new UiRibbonRadioButtonGroup(Guid.NewGuid().ToString());
            surfaceItem = new UiRibbonGalleryButton("", Guid.NewGuid().ToString());
            elevationItem = new UiRibbonGalleryButton("", Guid.NewGuid().ToString());
            baseTypeRadioButtonGroup.RibbonChunkItems.Add(surfaceItem);
            baseTypeRadioButtonGroup.RibbonChunkItems.Add(elevationItem);
            topLabel.RibbonChunkItems.Add(baseTypeRadioButtonGroup);
        }

        #endregion

        #region Events

        /// <summary>
        ///     Trigger the base type selection changed event
        /// </summary>
        private void BaseTypeSelecting_Changed(object sender, System.EventArgs e)
        {
            // Index 0 maps to Surfaces. Any other index maps to Elevation, so with two items index
            // 1 means Elevation.
            Options.BaseInputType = (baseTypeRadioButtonGroup.SelectedItem == 0)
                ? VolumeCreatorToolOptions.InputType.Surfaces
                : VolumeCreatorToolOptions.InputType.Elevation;
            // Announces the change so listeners on Options.Changed re-read BaseInputType, for
            // example to enable or disable the elevation box.
            Options.NotifyChange();
        }


        /// <summary>
        /// The initial selection is set before the handler is attached, so restoring the stored
        /// value does not run BaseTypeSelecting_Changed from this control. Without options, the
        /// surfaces item, index 0, is selected.
        /// </summary>
        public override void OnToolActivated()
        {
            baseTypeRadioButtonGroup.Enabled = true;
            if (Options != null)
            {
                baseTypeRadioButtonGroup.SelectedItem =
                    (Options.BaseInputType == VolumeCreatorToolOptions.InputType.Surfaces) ? 0 : 1;
            }
            else
            {
                baseTypeRadioButtonGroup.SelectedItem = 0;
            }

            baseTypeRadioButtonGroup.SelectedItemChanged += BaseTypeSelecting_Changed;
            baseTypeRadioButtonGroup.NotifyReset();
        }

        /// <summary>
        /// Detaches only the selection handler. OnToolActivated adds it again on the next
        /// activation.
        /// </summary>
        public override void OnToolDeactivated()
        {
            baseTypeRadioButtonGroup.SelectedItemChanged -= BaseTypeSelecting_Changed;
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
