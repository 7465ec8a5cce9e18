/*
 * Defines the project rules task type, whose settings are five lists of attached files: conversion
 * rules, drawing rules, layer mappings, task templates and auto-check rules. The five property
 * definitions are static, so they exist before any instance and are added to the definition that
 * SetupDefinition builds. Getters resolve each list to full paths. Setters hand new files to the
 * base attachment helpers, either directly or through ApplyProjectRules, which picks the
 * definition for a ProjectRuleType. The definition also carries a ChildPermissionRule for its own
 * tag with ChildPermission.Singular.
 */
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    public class ProjectRuleTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "ProjectRules";

        /// <summary>
        /// Each definition is an AttachmentList, so it holds several files. Being static and
        /// protected, they are shared by every instance and visible to subclasses.
        /// </summary>
        protected static readonly TaskPropertyDefinition ConversionRulesPropDef = new TaskPropertyDefinition("PROJECTCONVERSIONRULES", Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_CONVERSION_RULES_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_CONVERSION_RULES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);
        protected static readonly TaskPropertyDefinition DrawingRulesPropDef = new TaskPropertyDefinition("PROJECTDRAWINGRULES", Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_DRAWING_RULES_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_DRAWING_RULES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);
        protected static readonly TaskPropertyDefinition LayerMappingRulesPropDef = new TaskPropertyDefinition("LAYERMAPPINGRULES", Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_LAYER_MAPPING_RULES_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_LAYER_MAPPING_RULES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);
        protected static readonly TaskPropertyDefinition ProjectTemplatesPropDef = new TaskPropertyDefinition("PROJECTTEMPLATES", Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_TEMPLATES_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_TEMPLATES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);

        protected static readonly TaskPropertyDefinition AutoCheckRulesPropDef = new TaskPropertyDefinition("AUTOCHECKRULES", Cyvovo.Novapoint.Core.IO.Properties.Resources.AUTO_CHECK_RULES_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.AUTO_CHECK_RULES_PROPERTY_DESCRIPTION, TaskPropertyType.AttachmentList, true);

        public string BasePath { get; set; }

        /// <summary>
        /// The getter returns the full paths of the attached files. The setter takes the folder
        /// from GetAttachmentFolderPath and passes it as the base path through ApplyProjectRules.
        /// </summary>
        public string[] ConversionRules
        {
            get
            {
                return GetFullPathOfAttachments(ConversionRulesPropDef);
            }
            set
            {
                string basePath = GetAttachmentFolderPath();
                ApplyProjectRules(ProjectRuleType.ConversionRule, value, basePath);
            }
        }

        public string[] DrawingRules
        {
            get
            {
                return GetFullPathOfAttachments(DrawingRulesPropDef);
            }
            set
            {
                string basePath = GetAttachmentFolderPath();
                ApplyProjectRules(ProjectRuleType.DrawingRule, value, basePath);
            }
        }

        /// <summary>
        /// Unlike ConversionRules and DrawingRules, this setter and the setters of TaskTemplates
        /// and AutoCheckRules call ApplyAttachments without a base path.
        /// </summary>
        public string[] LayerMappings
        {
            get
            {
                return GetFullPathOfAttachments(LayerMappingRulesPropDef);
            }
            set
            {
                ApplyAttachments(value, LayerMappingRulesPropDef);
            }
        }

        public string[] TaskTemplates
        {
            get
            {
                return GetFullPathOfAttachments(ProjectTemplatesPropDef);
            }
            set
            {
                ApplyAttachments(value, ProjectTemplatesPropDef);
            }
        }

        public string[] AutoCheckRules
        {
            get
            {
                return GetFullPathOfAttachments(AutoCheckRulesPropDef);
            }
            set
            {
                ApplyAttachments(value, AutoCheckRulesPropDef);
            }
        }

        /// <summary>
        /// Maps a rule type to its property and passes fileNames and basePath to ApplyAttachments.
        /// For example, ProjectRuleType.Template with files and a path ends in
        /// ApplyAttachments(files, path, ProjectTemplatesPropDef), the same list that TaskTemplates
        /// reads.
        /// </summary>
        public void ApplyProjectRules(ProjectRuleType ruleType, string[] fileNames, string basePath)
        {
            switch (ruleType)
            {
                case ProjectRuleType.ConversionRule:
                    ApplyAttachments(fileNames, basePath, ConversionRulesPropDef);
                    break;
                case ProjectRuleType.DrawingRule:
                    ApplyAttachments(fileNames, basePath, DrawingRulesPropDef);
                    break;
                case ProjectRuleType.LayerMapping:
                    ApplyAttachments(fileNames, basePath, LayerMappingRulesPropDef);
                    break;
                case ProjectRuleType.Template:
                    ApplyAttachments(fileNames, basePath, ProjectTemplatesPropDef);
                    break;
                case ProjectRuleType.AutoCheckRule:
                    ApplyAttachments(fileNames, basePath, AutoCheckRulesPropDef);
                    break;
                // ProcessTemplate has no property in this type, so the call returns without
                // attaching anything. Any other value not listed also passes through the switch
                // with no effect.
                case ProjectRuleType.ProcessTemplate:
                    break;
            }
        }

        /// <summary>
        /// Delegates to the static SetupDefinition, which uses no instance state.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            return SetupDefinition();
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            var image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("HomeProjectRules_svg", ConfigurationResources.HomeProjectRules_svg, 16, 16);
            // The definition starts with an empty property array and receives the five static
            // definitions through AddProperty, in a fixed order.
            var definition = new TaskTypeDefinition(TAG, Cyvovo.Novapoint.Core.IO.Properties.Resources.ProjectRulesTaskSerializer_NAME, Cyvovo.Novapoint.Core.IO.Properties.Resources.PROJECT_RULES_DESCRIPTION, image, ConfigurationResources.HomeProjectRules_svg, new TaskPropertyDefinition[0],
                new ChildPermissionRule[] { new ChildPermissionRule(TAG, ChildPermission.Singular) }, false, null);
            definition.AddProperty(ConversionRulesPropDef);
            definition.AddProperty(DrawingRulesPropDef);
            definition.AddProperty(LayerMappingRulesPropDef);
            definition.AddProperty(ProjectTemplatesPropDef);
            definition.AddProperty(AutoCheckRulesPropDef);
            return definition;
        }
    }
}
