namespace Cyvovo.Novapoint.Core.IO
{
    using System;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the countourline task.
    /// </summary>
    public class CountourlineTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "CountourlineDesign";

        /// <summary>
        /// The name of the calculation basis property.
        /// </summary>
        private const string CALCBASIS_PROPERTY = "CALCBASIS";

        /// <summary>
        /// The name of the gen property.
        /// </summary>
        private const string GEN_PROPERTY = "GEN";

        /// <summary>
        /// The property definition for the calculation basis.
        /// </summary>
        private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;

        /// <summary>
        /// The property definition for the gen-File.
        /// </summary>
        private TaskPropertyDefinition m_GenPropertyDefinition;

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.CountourlineTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties.Resources.CountourlineTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Initializes a new instance of the <see cref="CountourlineTaskSerializer"/> class.
        /// </summary>
        public CountourlineTaskSerializer()
        {
        }

        /// <summary>
        /// Gets or sets the feature query for the base lines.
        /// </summary>
        /// <value>The base line's selection.</value>
        [Obsolete("Use CalcBasisSelection instead")]
        public QuadriFeatureQuery CalcBasis
        {
            // The obsolete query accessor and CalcBasisSelection share one definition, so both
            // read and write the same stored property.
            get => this.GetSelectionProperty(this.m_CalculationBasisPropertyDefinition);
            set => this.SetSelectionProperty(this.m_CalculationBasisPropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets the feature query for the base lines.
        /// </summary>
        /// <value>The base line's selection.</value>
        public QuadriSelection CalcBasisSelection
        {
            // This reads the same CALCBASIS property as the obsolete CalcBasis accessor, only in
            // selection form.
            get => this.GetSelection(this.m_CalculationBasisPropertyDefinition);
            set => this.SetSelection(this.m_CalculationBasisPropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets the gen file.
        /// </summary>
        /// <value>The gen file.</value>
        public string GenFile
        {
            // The gen file is stored as a plain string; this code does no path check, and a
            // missing value comes back as whatever the base getter returns.
            get => this.GetStringProperty(this.m_GenPropertyDefinition);
            set => this.SetStringProperty(this.m_GenPropertyDefinition, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Both definitions must be assigned here before the accessors are used, because they
            // are null until this method runs.
            this.m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.String);
            this.m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery);

            // Gen comes first and the calculation basis second in the property array.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_GenPropertyDefinition,
                this.m_CalculationBasisPropertyDefinition
            });
        }
    }
}
