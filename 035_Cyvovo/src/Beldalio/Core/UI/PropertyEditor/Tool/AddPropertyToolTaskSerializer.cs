using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Properties;

namespace Cyvovo.Beldalio.Core.UI.PropertyEditor.Tool
{
    /// <summary>
    /// The task the add property tool records: the selection of the features it changed last.
    /// </summary>
    public class AddPropertyToolTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "ADD_PROPERTY_TOOL";

        private static readonly TaskPropertyDefinition m_LastModifiedFeaturesPropDef =
            new TaskPropertyDefinition("LAST_MODIFIED_FEATURES", Resources.LastModifiedFeatures, Resources.LastModifiedFeaturesDesc, TaskPropertyType.ResultQuery);

        /// <summary>
        /// The features the tool changed last, as a selection (null when none is recorded); the task keeps the
        /// selection's feature query.
        /// </summary>
        public QuadriSelection LastModifiedFeatures
        {
            get
            {
                QuadriFeatureQuery query = GetSelectionProperty(m_LastModifiedFeaturesPropDef);
                if (query == null)
                    return null;
                QuadriSelection selection = new QuadriSelection(query.ModelId);
                selection.FeatureQuery = query;
                return selection;
            }
            set { SetSelectionProperty(m_LastModifiedFeaturesPropDef, value == null ? null : value.FeatureQuery); }
        }

        protected override TaskTypeDefinition InitializeDefinition()
        {
            return new TaskTypeDefinition(TAG, Resources.AddPropertyToolText, Resources.AddPropertyToolTooltipDesc,
                new System.Drawing.Bitmap(ConfigurationResources.SegmentEditor_32, new System.Drawing.Size(16, 16)),
                new TaskPropertyDefinition[] { m_LastModifiedFeaturesPropDef });
        }
    }
}
