/*
 * Shows a conversion-rule checkbox above a Conversion Rules button in a vertical ribbon layout for
 * the freeform surfaces volume tool. On activation, the checkbox is loaded from the options'
 * DoUseConversionRules, and the button is enabled only when that flag is set. ToolOptionsType
 * reports FreeformSurfacesVolumeToolOptions, the same type that the Options property casts
 * base.Options to.
 */
using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Beldalio.Extensions.Design.Properties;
using RibbonResources = Cyvovo.Novapoint.Extensions.Design.Properties.RibbonResources;

namespace Cyvovo.Beldalio.Extensions.Design.Tools.UI
{
    public class VolumeBetweenSurfacesConversionRulesRibbonControl : Cyvovo.Core.UI.RibbonToolOptionsControl
    {
        #region Fields
        /// <summary>
        /// The button is readonly because it is created once in the constructor and reused across
        /// activations.
        /// </summary>
        private readonly UiRibbonButton m_ConversionRuleEditorButton;
        private UiRibbonCheckbox m_UseConversionRuleCheckBox;
        #endregion

        #region Constructor
        public VolumeBetweenSurfacesConversionRulesRibbonControl()
        {
            // The button label is a literal string, while the checkbox text and tooltip come from
            // RibbonResources.
            this.m_ConversionRuleEditorButton = new UiRibbonButton { Text = "Conversion Rules", Padding = new System.Windows.Forms.Padding(4, 6, 4, 6) };
            this.m_UseConversionRuleCheckBox = new UiRibbonCheckbox(RibbonResources.FreeformSurfacesDoUseConversionRules)
            {
                Padding = new System.Windows.Forms.Padding(0, 0, 0, 0),
                SuperToolTip = new Cyvovo.Core.Actions.SuperToolTip(RibbonResources.FreeformSurfacesDoUseConversionRulesTooltip, RibbonResources.FreeformSurfacesDoUseConversionRulesDescription)
            };

            this.m_ConversionRuleEditorButton.Clicked += EditConversionRules;
            // The layout is vertical and the checkbox is added first, so the checkbox sits above
            // the button.
            var conversionLayout = new UiStripLayout
            {
                Padding = new System.Windows.Forms.Padding(0),
                Margin = new System.Windows.Forms.Padding(0, 3, 0, 0),
                ItemJustification = UiItemJustification.Center,
                LayoutDirection = UiLayoutDirection.Vertical
            };
            conversionLayout.RibbonChunkItems.Add(this.m_UseConversionRuleCheckBox);
            conversionLayout.RibbonChunkItems.Add(this.m_ConversionRuleEditorButton);

            // This layout becomes the single ribbon item that the base class shows for this
            // control.
            RibbonChunkItem = conversionLayout;
            this.m_UseConversionRuleCheckBox.Changed += UseConversionRuleCheckBox_Changed;
        }

        private void UseConversionRuleCheckBox_Changed(object sender, EventArgs e)
        {
        }
        #endregion

        #region Public
        /// <summary>
        /// Gets the type of the options.
        /// </summary>
        /// <value>The type of the options.</value>
        public override Type ToolOptionsType
        {
            get
            {
                // This type must match the cast in the Options getter; if base.Options holds any
                // other type, that cast throws InvalidCastException.
                return typeof(FreeformSurfacesVolumeToolOptions);
            }
        }

        /// <summary>
        /// Called when [tool activated].
        /// </summary>
        public override void OnToolActivated()
        {
            // Options must be set before activation, because reading DoUseConversionRules from a
            // null Options throws NullReferenceException.
            this.m_UseConversionRuleCheckBox.Checked = Options.DoUseConversionRules;
            // The button's enabled state follows the checkbox as it was read at activation; for
            // example, a stored false leaves the button disabled.
            this.m_ConversionRuleEditorButton.Enabled = this.m_UseConversionRuleCheckBox.Checked;
        }

        /// <summary>
        /// Called when [tool deactivated].
        /// </summary>
        public override void OnToolDeactivated()
        {
        }

        /// <summary>
        /// This tool's options.
        /// </summary>
        public FreeformSurfacesVolumeToolOptions Options
        {
            get
            {
                // A direct cast lets null through as null but throws for any other options type.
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
            // Clears the options through the typed setter, which forwards null to base.Options.
            Options = null;
        }

        /// <summary>
        /// Options_s the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected override void Options_Changed(object sender, EventArgs e)
        {
        }
        #endregion

        public void EditConversionRules(object sender, EventArgs e)
        {
            
        }
    }
}
