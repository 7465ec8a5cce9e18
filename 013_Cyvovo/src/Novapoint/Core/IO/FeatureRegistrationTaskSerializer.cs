namespace Cyvovo.Novapoint.Core.IO
{
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the feature registration task tool.
    /// </summary>
    public class FeatureRegistrationTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "FeatureRegistration";

        /// <summary>
        /// The name of the feature type ID property.
        /// </summary>
        private const string FEATURETYPE_ID_PROPERTY = "FEATURETYPE_ID";

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME =
            Cyvovo.Novapoint.Core.IO.Properties
                .Resources.FeatureRegistrationTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties.Resources
                .FeatureRegistrationTaskSerializer_DESCRIPTION;

        /// <summary>
        /// The property definition for the feature type id.
        /// </summary>
        private readonly TaskPropertyDefinition m_FeatureTypeIdDef = new TaskPropertyDefinition(FEATURETYPE_ID_PROPERTY,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.FEATURETYPE_ID_PROPERTY_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.FEATURETYPE_ID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureRegistrationTaskSerializer"/> class.
        /// </summary>
        public FeatureRegistrationTaskSerializer()
        {
        }

        /// <summary>
        /// Gets or sets the feature type id.
        /// </summary>
        /// <value>The feature type id.</value>
        public int FeatureTypeId
        {
            get
            {
                // A missing feature type id reads as 0, and the value is cast to int.
                var iValue = this.GetIntegerProperty(this.m_FeatureTypeIdDef);
                return (int) (iValue ?? 0);
            }

            set => this.SetIntegerProperty(this.m_FeatureTypeIdDef, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition field is built at construction, so this method only wraps it with the
            // tag, name and description.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_FeatureTypeIdDef
            });
        }
    }
}
