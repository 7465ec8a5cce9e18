using System;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.UI;
using RibbonResources = Cyvovo.Beldalio.Properties.RibbonResources;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Ribbon chunk of a tool's feature query step (<see cref="FeatureQueryTool"/>, e.g. the features an
    /// export writes or files are attached to): a button that shows how many features the step's query
    /// selects and opens the query dialog (<see cref="FeatureQueryForm"/>) on the step's model and query.
    /// The query built there becomes the step's, which tells its tool.
    /// </summary>
    public class FeatureQueryToolOptionsRibbonControl : RibbonToolOptionsControl
    {
        private readonly UiRibbonButton m_SelectButton;

        public FeatureQueryToolOptionsRibbonControl()
        {
            RibbonChunkItem = new UiRibbonChunk(RibbonResources.FeaturesSelectorButtonText) { Visible = true };
            m_SelectButton = new UiRibbonButton(ButtonText(0), "FeaturesSelectorButton")
            {
                SuperToolTip = new SuperToolTip(RibbonResources.FeaturesSelectorButtonTooltip, RibbonResources.FeaturesSelectorButtonTooltipDescription)
            };
            m_SelectButton.Clicked += SelectButton_Clicked;
            RibbonChunkItem.RibbonChunkItems.Add(m_SelectButton);
        }

        public override Type ToolOptionsType
        {
            get { return typeof(FeatureQueryToolOptions); }
        }

        private static string ButtonText(int featureCount)
        {
            return RibbonResources.FeaturesSelectorButtonText + " (" + featureCount + ")";
        }

        /// <summary>
        /// The button counts the features the query selects; it is enabled while the query has a model and may be changed.
        /// </summary>
        protected override void Options_Changed(object sender, EventArgs e)
        {
            if (!(Options is FeatureQueryToolOptions options))
            {
                return;
            }
            m_SelectButton.Text = ButtonText(options.CurrentModel == null ? 0 : options.FeatureCount);
            m_SelectButton.Enabled = options.CurrentModel != null && !options.ReadOnly;
        }

        /// <summary>
        /// The dialog edits a copy of the query; the copy is handed to the options when the dialog closes.
        /// </summary>
        private void SelectButton_Clicked(object sender, EventArgs e)
        {
            if (!(Options is FeatureQueryToolOptions options) || options.CurrentModel == null)
            {
                return;
            }

            var selection = new QuadriSelection(options.CurrentModel.ModelId);
            if (options.SelectionQuery != null)
            {
                selection.Assign(options.SelectionQuery);
            }
            using (var form = new FeatureQueryForm())
            {
                form.Initialize(options.CurrentModel, selection, FeatureQuerySetupArgs.Empty);
                form.ShowDialog(ApplicationBase.Instance.MainForm);
            }
            options.SelectionQuery = selection;
        }
    }
}
