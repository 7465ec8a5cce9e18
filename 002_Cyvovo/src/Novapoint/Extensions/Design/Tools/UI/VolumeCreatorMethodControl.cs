/*
 * Ribbon chunk holding a single image button that opens the volume creator settings dialog for the
 * current tool options. Each click creates a new SettingMainFormVolumeCreator and passes it
 * Options through SettingsMainForm before showing it. ShowDialog then blocks until the dialog is
 * closed. The control adds no subscriptions on the options, so its activation and change hooks
 * have nothing to do. When the options are removed, it clears its typed Options reference.
 */
using System.Windows.Forms;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Novapoint.Extensions.Design.Tools.Options;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.UI
{
    public class VolumeCreatorMethodControl : RibbonToolOptionsControl
    {
        #region Fields

        /// <summary>
        /// The button is created once in the constructor and its Clicked handler is attached there,
        /// not on tool activation.
        /// </summary>
        private readonly UiRibbonButton m_SettingButton;

        // Setting form dialog of the tool
        private SettingMainFormVolumeCreator m_VolumeSettingDialog;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeCreatorMethodControl"/> class.
        /// </summary>
        public VolumeCreatorMethodControl()
        {
            // SmartContent with the Image style shows the settings SVG. The chunk label text is
            // kept on the button.
            m_SettingButton = new UiRibbonButton
            {
                TextContentRelation = UiTextContentRelation.SmartContent,
                Style = UiRibbonButton.ButtonStyle.Image,
                Text = RibbonResources.FreeformVolumeMethodChunkLabel,
                Padding = new Padding(3, 0, 0, 0),
                SvgImage = ConfigurationResources.Settings_svg
            };
            m_VolumeSettingDialog = null;
            m_SettingButton.Clicked += SettingButton_Clicked;
            // The layout stretches its items and justifies them to the end, so the single button
            // sits at the far edge of the chunk.
            UiStripLayout moveChunk = new UiStripLayout
            {
                Padding = new Padding(0),
                Margin = new Padding(0, 0, 0, 0),
                ItemAlignment = UiItemAlignment.Stretch,
                ItemJustification = UiItemJustification.End,
                LayoutDirection = UiLayoutDirection.Horizontal
            };
            moveChunk.RibbonChunkItems.Add(m_SettingButton);
            RibbonChunkItem = moveChunk;
        }

        #endregion


        #region Custom Events
        /// <summary>
        /// Settings button clicked event
        /// </summary>
        public void SettingButton_Clicked(object sender, System.EventArgs e)
        {
            // A new dialog replaces the previous one on every click. SettingsMainForm receives the
            // options before ShowDialog, so the pages are built from the values current at the
            // time of the click.
            m_VolumeSettingDialog = new SettingMainFormVolumeCreator();           
            m_VolumeSettingDialog.SettingsMainForm(Options);
            m_VolumeSettingDialog.ShowDialog();

        }

        #endregion

        public VolumeCreatorToolOptions Options
        {
            get => (VolumeCreatorToolOptions)base.Options;
            set => base.Options = value;
        }

        protected override void OnOptionsSet(ToolOptions options)
        {
        }

        /// <summary>
        /// Sets the typed Options to null through the base property when the tool options are
        /// detached.
        /// </summary>
        protected override void OnOptionsRemoved(ToolOptions options)
        {
            Options = null;
        }

        public override void OnToolDeactivated()
        {
        }

        public override void OnToolActivated()
        {
        }
        protected override void Options_Changed(object sender, System.EventArgs e)
        {
            
        }
    }
}
