/*
 * Declares a task type tagged SegmentedClassification with two properties: a NormalInputQuery
 * selection of features and an attachment holding a mapping rule file. InitializeDefinition lists
 * both static definitions with a fixed icon, and the two accessors read and write through the base
 * selection and attachment helpers keyed by those definitions.
 */
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    public class SegmentedClassificationTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The correct tag to indicate this serializer.
        /// </summary>
        public const string TAG = "SegmentedClassification";

        /// <summary>
        /// Static, so every instance of this serializer shares these definition objects with each
        /// TaskTypeDefinition it builds.
        /// </summary>
        private static readonly TaskPropertyDefinition m_featuresToClassifyPropertyDefinition = new TaskPropertyDefinition(
            "FEATURES_TO_CLASSIFY",
            Resources.FEATURES_TO_CLASSIFY_CAP,
            Resources.FEATURES_TO_CLASSIFY_DES,
            TaskPropertyType.NormalInputQuery, true, false);

        private static readonly TaskPropertyDefinition m_MappingRuleFilePropertyDefinition = new TaskPropertyDefinition(
            "MAPPING_RULE_FILE",
            Resources.MAPPING_RULE_FILE_CAP,
            Resources.MAPPING_RULE_FILE_DESC,
            TaskPropertyType.Attachment, true);

        protected override TaskTypeDefinition InitializeDefinition() {
            return new TaskTypeDefinition(
                TAG,
                Resources.SegmentedClassification_NAME,
                Resources.SegmentedClassification_DESCRIPTION,
                ConfigurationResources.ClassifyByNetwork_Locations_16,
                new[]
                {
                    m_featuresToClassifyPropertyDefinition,
                    m_MappingRuleFilePropertyDefinition
                });
        }

        /// <summary>
        /// FEATURES_TO_CLASSIFY.
        /// Resources.FEATURES_TO_CLASSIFY_DES
        /// </summary>
        public QuadriSelection FeaturesToClassify
        {
            // Stores and loads the feature selection through the base selection helpers, keyed by
            // the NormalInputQuery definition.
            get => GetSelection(m_featuresToClassifyPropertyDefinition);
            set => SetSelection(m_featuresToClassifyPropertyDefinition, value);
        }

        /// <summary>
        /// MAPPING_RULE_FILE.
        /// </summary>
        public string MappingRuleFile
        {
            // Converts the stored attachment to a full path on read; assigning a path applies it
            // as the attachment.
            get => this.GetFullPathOfAttachment(m_MappingRuleFilePropertyDefinition);
            set => this.ApplyAttachment(value, m_MappingRuleFilePropertyDefinition);
        }
    }
}
