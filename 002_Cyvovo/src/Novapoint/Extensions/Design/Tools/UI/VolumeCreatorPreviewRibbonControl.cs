/*
 * Ribbon chunk with two checkboxes, one for a 3D preview and one for a table preview of the volume
 * creator tool. On activation the boxes are loaded from Checked3DPreview and CheckedTablePreview,
 * or both checked when there are no options. Only after loading is the change handler attached.
 * Each toggle of either box copies both states back to the options. On deactivation both boxes are
 * enabled, rechecked and detached, so the next activation starts from the stored values again.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorPreviewRibbonControl : RibbonToolOptionsControl
    {
        #region Ui
        private UiRibbonCheckbox m_3DPreviewCheckBox;
        private UiRibbonCheckbox m_TablePreviewCheckBox;
        #endregion

        #region Constructor

        /// <summary>
        /// The empty chunk is replaced by a vertical layout that stacks the two checkboxes with 5
        /// units of spacing.
        /// </summary>
        public VolumeCreatorPreviewRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk("");
            UiStripLayout topLabel = new UiStripLayout
            {
                LayoutDirection = UiLayoutDirection.Vertical,
                ItemSpacing = 5,
                ItemJustification = UiItemJustification.Start
            };
            RibbonChunkItem = topLabel;
            
            m_3DPreviewCheckBox = new UiRibbonCheckbox(RibbonResources.FreeformSurfacesVolume3DPreview)
            {
                Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeOptionCreateFeatureTooltip, RibbonResources.VolumeOptionCreateFeatureDescription)
            };
          
            topLabel.RibbonChunkItems.Add(m_3DPreviewCheckBox);
            m_TablePreviewCheckBox = new UiRibbonCheckbox(RibbonResources.FreeformSurfacesVolumeTablePreview)
            {
                Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                SuperToolTip = new SuperToolTip(RibbonResources.VolumeOptionCreateGeometryTooltip, RibbonResources.VolumeOptionCreateGeometryDescription)
            };
            topLabel.RibbonChunkItems.Add(m_TablePreviewCheckBox);
        }
        #endregion

        #region Events
        /// <summary>
        /// The handlers are attached after the boxes are set, so loading the stored values does not
        /// write them straight back through Options_Changed.
        /// </summary>
        public override void OnToolActivated()
        {
            EnableControls(true);
            if (Options != null)
            {
                m_3DPreviewCheckBox.Checked = Options.Checked3DPreview;
                m_TablePreviewCheckBox.Checked = Options.CheckedTablePreview;

            }
            else
            {
                
                m_3DPreviewCheckBox.Checked = true;
                m_TablePreviewCheckBox.Checked = true;

            }
            m_3DPreviewCheckBox.Changed += Options_Changed;
            m_TablePreviewCheckBox.Changed += Options_Changed;
        }
        /// <summary>
        /// Both boxes are rechecked while Options_Changed is still attached. Unsubscribing happens
        /// only after the reset.
        /// </summary>
        public override void OnToolDeactivated()
        {
            EnableControls(true);
            m_3DPreviewCheckBox.Checked = true;
            m_TablePreviewCheckBox.Checked = true;
            m_3DPreviewCheckBox.Changed -= Options_Changed;
            m_TablePreviewCheckBox.Changed -= Options_Changed;
        }


        #endregion

        #region Private Functions
        /// <summary>
        /// One flag drives both boxes, so they are always enabled or disabled together.
        /// </summary>
        private void EnableControls(bool enableControls)
        {
            m_3DPreviewCheckBox.Enabled = enableControls;
            m_TablePreviewCheckBox.Enabled = enableControls;
        }

        #endregion

        public override System.Type ToolOptionsType => typeof(VolumeCreatorToolOptions);
        public VolumeCreatorToolOptions Options
        {
            get => (VolumeCreatorToolOptions)base.Options;
            set => base.Options = value;
        }

        /// <summary>
        /// Serves as the Changed handler of both checkboxes. The base handling runs first. Then, if
        /// options exist, the state of both boxes is written, not only the one that changed. For
        /// example, unticking the table box stores Checked3DPreview as true and CheckedTablePreview
        /// as false.
        /// </summary>
        protected override void Options_Changed(object sender, System.EventArgs e)
        {
            base.Options_Changed(sender, e);
            if (Options != null)
            {
                Options.Checked3DPreview = m_3DPreviewCheckBox.Checked;
                Options.CheckedTablePreview = m_TablePreviewCheckBox.Checked;
            }
        }
    }
}
