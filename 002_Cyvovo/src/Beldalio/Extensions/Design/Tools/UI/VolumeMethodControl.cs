/*
 * Adds a settings button and a chunk label to the ribbon for the freeform surfaces volume tool,
 * and opens a VolumeSettingDialog for the tool's options when the button is clicked. At most one
 * dialog exists at a time: a new one is created only when none exists yet or the last one has been
 * disposed. A conversion-rule checkbox is kept in step with the options: activation loads
 * DoUseConversionRules into it, and its Changed handler writes the checked state back. Options is
 * base.Options cast to FreeformSurfacesVolumeToolOptions.
 */
using System;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Extensions.Design.Controls;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    public class VolumeMethodControl : RibbonToolOptionsControl
    {
        readonly UiRibbonButton m_SettingButton;
        UiRibbonCheckbox m_UseConversionRuleCheckBox;
        /// <summary>
        /// Holds the current dialog so repeated clicks reuse it; it stays null until the first
        /// click.
        /// </summary>
        private VolumeSettingDialog m_VolumeSettingDialog;

        public VolumeMethodControl()
        {
            // The button shows only an icon: its text is empty and it uses the settings SVG image.
            m_SettingButton = new UiRibbonButton { Text = "", Padding = new System.Windows.Forms.Padding(3, 0, 0, 0), SvgImage = Cyvovo.Novapoint.Core.ConfigurationResources.Settings_svg };

            this.m_UseConversionRuleCheckBox = new UiRibbonCheckbox(RibbonResources.FreeformSurfacesDoUseConversionRules)
            {
                Padding = new System.Windows.Forms.Padding(0, 5, 0, 0),
                SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(RibbonResources.FreeformSurfacesDoUseConversionRulesTooltip, RibbonResources.FreeformSurfacesDoUseConversionRulesDescription)
            };
            // Starting from null makes the first click create the dialog.
            this.m_VolumeSettingDialog = null;
            m_SettingButton.Clicked += SettingButton_Clicked;
            var layout = new UiStripLayout
            {
                Padding = new System.Windows.Forms.Padding(0),
                Margin = new System.Windows.Forms.Padding(0),
                ItemJustification = UiItemJustification.Right,
                LayoutDirection = UiLayoutDirection.Vertical
            };

            UiRibbonLabel chunkLabel = new UiRibbonLabel(Guid.NewGuid().ToString()) { Text = RibbonResources.FreeformVolumeMethodChunkLabel };

            // The vertical layout with right justification stacks the button above the label.
            layout.RibbonChunkItems.Add(this.m_SettingButton); layout.RibbonChunkItems.Add(chunkLabel);

            RibbonChunkItem = layout;
            this.m_UseConversionRuleCheckBox.Changed += UseConversionRuleCheckBox_Changed;
        }
        private void UseConversionRuleCheckBox_Changed(object sender, Cyvovo.Core.Actions.ActionChangedEventArgs e)
        {
            // This writes straight to Options, so Options must be non-null whenever the checkbox
            // can change.
            Options.DoUseConversionRules = this.m_UseConversionRuleCheckBox.Checked;
        }

        public void SettingButton_Clicked(object sender, EventArgs e)
        {
            // For example, the first click creates and shows a dialog. A second click while that
            // dialog is still open does nothing. Once the user closes it and it is disposed, the
            // next click creates a new one.
            if (this.m_VolumeSettingDialog == null || this.m_VolumeSettingDialog.IsDisposed)
            {
                // The dialog receives the current Options reference, taken at the moment it is
                // created.
                this.m_VolumeSettingDialog = new VolumeSettingDialog(Options);
                this.m_VolumeSettingDialog.Show();
            }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        /// <value>The options.</value>
        public FreeformSurfacesVolumeToolOptions Options
        {
            get
            {
                return (FreeformSurfacesVolumeToolOptions)base.Options;
            }
            set
            {
                base.Options = value;
            }
        }

        /// <summary>
        /// Called when [options set].
        /// </summary>
        /// <param name="options">The options.</param>
        protected override void OnOptionsSet(Cyvovo.Core.Tools.ToolOptions options)
        {
        }

        /// <summary>
        /// Called when [options removed].
        /// </summary>
        /// <param name="options">The options.</param>
        protected override void OnOptionsRemoved(Cyvovo.Core.Tools.ToolOptions options)
        {
            // Clearing Options here does not affect an open dialog, which still holds the options
            // reference it was given.
            Options = null;
        }

        /// <summary>
        /// Called when [tool deactivated].
        /// </summary>
        public override void OnToolDeactivated()
        {
        }

        /// <summary>
        /// Called when [tool activated].
        /// </summary>
        public override void OnToolActivated()
        {
            // Loads the stored flag each time the tool becomes active, so the checkbox reflects
            // the current options.
            this.m_UseConversionRuleCheckBox.Checked = Options.DoUseConversionRules;
        }

        /// <summary>
        /// Options_s the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
        }
    }
}
