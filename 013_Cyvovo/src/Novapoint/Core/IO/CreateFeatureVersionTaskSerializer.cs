namespace Cyvovo.Novapoint.Core.IO
{
    using System;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the create version command.
    /// </summary>
    public class CreateFeatureVersionTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "CreateFeatureVersion";

        /// <summary>
        /// The name of the feature property.
        /// </summary>
        private const string FEATURE_TO_CREATE_VERSION = "FEATURE_TO_CREATE_VERSION";

        /// <summary>
        /// The property definition for the features.
        /// </summary>
        private TaskPropertyDefinition m_Features;

        /// <summary>
        /// The property definition for the version date.
        /// </summary>
        private TaskPropertyDefinition m_VersionDate;

        /// <summary>
        /// The property definition for the version name.
        /// </summary>
        private TaskPropertyDefinition m_VersionName;

        /// <summary>
        /// The name of the version date property.
        /// </summary>
        private const string VERSION_DATE = "VERSION_DATE";

        /// <summary>
        /// The name of the version name property.
        /// </summary>
        private const string VERSION_NAME = "VERSION_NAME";

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME =
            Cyvovo.Novapoint.Core.IO.Properties
                .Resources.CreateFeatureVersionTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties.Resources
                .CreateFeatureVersionTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateFeatureVersionTaskSerializer"/> class.
        /// </summary>
        public CreateFeatureVersionTaskSerializer()
        {
        }

        /// <summary>
        /// Gets or sets the feature query for the features.
        /// </summary>
        /// <value>The features.</value>
        public QuadriFeatureQuery Features
        {
            // Features are kept only as a feature query; this class has no selection accessor for
            // them.
            get => this.GetSelectionProperty(this.m_Features);
            set => this.SetSelectionProperty(this.m_Features, value);
        }

        /// <summary>
        /// Gets or sets the version date property.
        /// </summary>
        /// <value>The version date.</value>
        public int VersionDate
        {
            get
            {
                // The version date is stored as an integer property. A missing value reads as 0,
                // and the stored value is cast down to int.
                var iValue = this.GetIntegerProperty(this.m_VersionDate);
                return (int) (iValue ?? 0);
            }

            set => this.SetIntegerProperty(this.m_VersionDate, value);
        }

        /// <summary>
        /// Gets or sets the version name property.
        /// </summary>
        /// <value>The version name.</value>
        public string VersionName
        {
            // A missing version name is returned as the base getter returns it; no default is
            // applied here.
            get => this.GetStringProperty(this.m_VersionName);
            set => this.SetStringProperty(this.m_VersionName, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // All three definitions are created here and must exist before any accessor runs.
            this.m_VersionName = new TaskPropertyDefinition(VERSION_NAME,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VERSION_NAME_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VERSION_NAME_DESCRIPTION,
                TaskPropertyType.String);
            this.m_VersionDate = new TaskPropertyDefinition(VERSION_DATE,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VERSION_DATE_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VERSION_DATE_DESCRIPTION,
                TaskPropertyType.Integer);
            this.m_Features = new TaskPropertyDefinition(FEATURE_TO_CREATE_VERSION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FEATURE_TO_CREATE_VERSION_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties
                    .Resources.FEATURE_TO_CREATE_VERSION_DESCRIPTION, TaskPropertyType.ResultQuery);

            // The array order is name, date, features.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_VersionName,
                this.m_VersionDate,
                this.m_Features
            });
        }
    }
}
