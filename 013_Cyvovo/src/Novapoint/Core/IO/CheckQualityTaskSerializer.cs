namespace Cyvovo.Novapoint.Core.IO
{
    using Cyvovo.Core.UnitTransformationWrapper;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the check quality command.
    /// </summary>
    public class CheckQualityTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "CheckQuatilyInbox";

        /// <summary>
        /// The name of the average difference property.
        /// </summary>
        private const string AVERAGE_DIFFERENCE_PROPERTY = "AVERAGE_DIFFERENCE";

        /// <summary>
        /// The name of the ground surface property.
        /// </summary>
        private const string GROUNDSURFACE_PROPERTY = "GROUNDSURFACE";

        /// <summary>
        /// The name of the points property.
        /// </summary>
        private const string POINTS_PROPERTY = "POINTS";

        /// <summary>
        /// The name of the standard deviation.
        /// </summary>
        private const string STANDARD_DEVIATION_PROPERTY = "STANDARD_DEVIATION";

        /// <summary>
        /// The name of the tolerance property.
        /// </summary>
        private const string TOLERANCE_PROPERTY = "TOLERANCE";

        /// <summary>
        /// The property definition for the average difference.
        /// </summary>
        private TaskPropertyDefinition m_AverageDiffPropertyDefinition;

        /// <summary>
        /// The property definition for the ground surface.
        /// </summary>
        private TaskPropertyDefinition m_GroundSurfacePropertyDefinition;

        /// <summary>
        /// The property definition for the points.
        /// </summary>
        private TaskPropertyDefinition m_PointsPropertyDefinition;

        /// <summary>
        /// The property definition for the standard deviation.
        /// </summary>
        private TaskPropertyDefinition m_StandardDeviationPropertyDefinition;

        /// <summary>
        /// The property definition for the tolerance.
        /// </summary>
        private TaskPropertyDefinition m_TolerancePropertyDefinition;

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.CheckQualityTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties.Resources.CheckQualityTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckQualityTaskSerializer"/> class.
        /// </summary>
        public CheckQualityTaskSerializer()
        {
        }

        /// <summary>
        /// Gets the average difference.
        /// </summary>
        /// <value>The average difference.</value>
        public double AverageDifference
        {
            get
            {
                // A missing stored value reads as 0, so an unset average difference cannot be told
                // apart from a stored zero.
                var dValue = this.GetDoubleProperty(m_AverageDiffPropertyDefinition);
                return dValue ?? 0;
            }

            // The setter writes through a definition that is not listed in the task type
            // definition, so whether the value is kept depends on how the base class treats
            // unlisted definitions.
            set => this.SetDoubleProperty(m_AverageDiffPropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets the ground surface selection.
        /// </summary>
        /// <value>The ground surface selection.</value>
        public QuadriSelection GroundSurfaceSelection
        {
            // The definition fields are only assigned in InitializeDefinition; these accessors
            // rely on it having run before they are used.
            get => this.GetSelection(m_GroundSurfacePropertyDefinition);
            set => this.SetSelection(m_GroundSurfacePropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets the points selection.
        /// </summary>
        /// <value>The points selection.</value>
        public QuadriSelection PointsSelection
        {
            // Points and ground surface are stored as separate selection properties, so each one
            // is set independently of the other.
            get => this.GetSelection(m_PointsPropertyDefinition);

            set => this.SetSelection(m_PointsPropertyDefinition, value);
        }

        /// <summary>
        /// Gets the standard deviation.
        /// </summary>
        /// <value>The standard deviation.</value>
        public double StandardDeviation
        {
            // Like the average difference, a missing value reads as 0, and the value is not among
            // the properties listed in the task type definition.
            get => this.GetDoubleProperty(m_StandardDeviationPropertyDefinition) ?? 0;
            set => this.SetDoubleProperty(m_StandardDeviationPropertyDefinition, value);
        }

        /// <summary>
        /// Gets the tolerance.
        /// </summary>
        public double Tolerance
        {
            get
            {
                // A missing tolerance reads as 0.01 rather than 0, so an unset task still uses a
                // non-zero tolerance. A stored 0 is returned as 0.
                var iValue = this.GetDoubleProperty(m_TolerancePropertyDefinition);
                return iValue ?? 0.01;
            }

            set => this.SetDoubleProperty(m_TolerancePropertyDefinition, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Each definition field is created here before the definition is returned, so the
            // property accessors only work once this method has run.
            this.m_PointsPropertyDefinition = new TaskPropertyDefinition(POINTS_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.POINTS_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.POINTS_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery);
            this.m_GroundSurfacePropertyDefinition = new TaskPropertyDefinition(GROUNDSURFACE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GROUNDSURFACE_CHECKQUALITY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources
                    .GROUNDSURFACE_CHECKQUALITY_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            this.m_TolerancePropertyDefinition = new TaskPropertyDefinition(TOLERANCE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.TOLERANCE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.TOLERANCE_PROPERTY_DESCRIPTION,
                MeasurementType.AbsoluteHeight,
                true,
                true
                );
            // Average difference and standard deviation get definitions with the same
            // absolute-height measurement type as the tolerance, but they are left out of the
            // array below.
            this.m_AverageDiffPropertyDefinition = new TaskPropertyDefinition(AVERAGE_DIFFERENCE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.AVERAGE_DIFFERENCE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.AVERAGE_DIFFERENCE_PROPERTY_DESCRIPTION,
                MeasurementType.AbsoluteHeight,
                true,
                true
            );
            this.m_StandardDeviationPropertyDefinition = new TaskPropertyDefinition(STANDARD_DEVIATION_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.STANDARD_DEVIATION_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.STANDARD_DEVIATION_PROPERTY_DESCRIPTION,
                MeasurementType.AbsoluteHeight,
                true,
                true
            );

            // The array lists points, ground surface and tolerance in that order, and only these
            // three are part of the task type.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_PointsPropertyDefinition,
                this.m_GroundSurfacePropertyDefinition,
                this.m_TolerancePropertyDefinition
            });
        }
    }
}
