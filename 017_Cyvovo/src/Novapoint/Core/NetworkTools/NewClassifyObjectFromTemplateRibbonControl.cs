/*
 * Fills a ribbon gallery with one button per template from the classify objects tool options, and
 * clicking a button applies that template through the tool. A button is enabled only when the
 * template's feature file names a feature type that exists in the current project. After each
 * refresh, the options record whether any gallery item is enabled. Refresh runs each time the tool
 * is activated.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Wizard;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Ribbon control for creating classified objects from templates.
    /// </summary>
	public class NewClassifyObjectFromTemplateRibbonControl : RibbonToolOptionsControl
	{
        private readonly UiRibbonGallery m_TemplateGallery;
        private readonly UiRibbonPopupHeading m_TemplateHeading;
        /// <summary>
        /// Lets the click handler find the template behind a button. It is cleared together with
        /// the gallery so that the two stay in step.
        /// </summary>
        private readonly Dictionary<UiRibbonGalleryButton, Template> m_ButtonToTemplateMap = new Dictionary<UiRibbonGalleryButton, Template>();
        /// <summary>
        /// The array last used to build the gallery, compared by reference to decide whether a
        /// rebuild is needed.
        /// </summary>
        private Template[] m_CurrentTemplates;


		/// <summary>
		/// Standard constructor.
		/// </summary>
        public NewClassifyObjectFromTemplateRibbonControl()
		{
            m_TemplateGallery = new UiRibbonGallery("Objects", "NewClassifyObjectsGallery")
                                    {ViewportSize = new Size(200,300)};
            m_TemplateHeading = new UiRibbonPopupHeading(string.Empty, "NewClassifyObjectsTemplatesHeading");
            m_TemplateGallery.RibbonChunkItems.Add(m_TemplateHeading);

		    RibbonChunkItem = m_TemplateGallery;
		}

        /// <summary>
        /// Tells the base control which options type this ribbon control works with.
        /// </summary>
        public override System.Type ToolOptionsType
        {
            get { return typeof(ClassifyObjectsToolOptions); }
        }

        public override void OnToolActivated()
        {
            base.OnToolActivated();
            RefreshUI();
        }

        public ClassifyObjectsToolOptions Options
        {
            get { return (ClassifyObjectsToolOptions) base.Options; }
        }

        public ClassifyObjectsTool Tool
        {
            get { return (ClassifyObjectsTool) base.Tool; }
        }





        private void RefreshUI()
        {
            ClassifyObjectsToolOptions toolOptions = Options;
            Template[] templates = toolOptions != null ? toolOptions.Templates.ToArray() : null;
            // The project's feature types, looked up by id, decide which template buttons are
            // enabled.
            var featureTypeById = ((QuadriProjectBase)toolOptions.CurrentModel.Project).FeatureTypes;
            var processor = new XmlQuadriPreprocessor();
            // Reference comparison: the gallery and map are rebuilt whenever the array obtained
            // above is a different instance from the one last used.
            if (templates != m_CurrentTemplates)
            {
                m_TemplateGallery.RibbonChunkItems.Clear();
                m_ButtonToTemplateMap.Clear();
                if (templates != null)
                {
                    foreach (var template in templates)
                    {
                        // Each button gets a fresh GUID as its identifier, so identically named
                        // templates still get distinct buttons.
                        var button = new UiRibbonGalleryButton(template.Name, System.Guid.NewGuid().ToString())
                        {
                            Image = template.Icon,
                            TextContentRelation = UiTextContentRelation.TextBelow,
                            TextSpace = 104,
                            Stretch = true,
                            SuperToolTip = new SuperToolTip(template.Name, template.Description, template.Icon)
                        };
                        // Only the first container applied by a FeatureFileApplier is parsed. Its
                        // file supplies the FeatureTypeId checked below.
                        foreach (var dataContainer in template.DataContainers)
                        {
                            if (dataContainer.Applier is FeatureFileApplier)
                            {
                                TemplateFileInfoBase ba = dataContainer.Data as TemplateFileInfoBase;
                                processor.Parse(ba.FileName);
                                break;
                            }
                        }
                        button.Clicked += TemplateButtonClicked;
                        // An id of 0 or an id missing from the project disables the button, and
                        // its label gets the missing feature type suffix.
                        button.Enabled = processor.FeatureTypeId != 0 && featureTypeById.ContainsKey(processor.FeatureTypeId);
                        if (button.Enabled == false)
                        {
                            button.Text += NetworkTools.Resources.MissingFeatureType;
                            
                        }

                        m_TemplateGallery.RibbonChunkItems.Add(button);
                        m_ButtonToTemplateMap.Add(button, template);
                    }
                }
                m_CurrentTemplates = templates;
            }
            // Check if any of the buttons are enabled

            foreach (UiRibbonChunkItem item in m_TemplateGallery.RibbonChunkItems)
            {
                if (item.Enabled)
                {
                    toolOptions.HasClassifiedFeatureType = true;
                    return;
                }
            }
            toolOptions.HasClassifiedFeatureType = false;
        }

        /// <summary>
        /// The sender is assumed to be a gallery button registered in the map during the last
        /// rebuild.
        /// </summary>
        private void TemplateButtonClicked(object sender, System.EventArgs eventArgs)
        {
            var button = (UiRibbonGalleryButton) sender;
            var template = m_ButtonToTemplateMap[button];
            Tool.ApplyNewObjectTemplate(template);
        }

    }
}
