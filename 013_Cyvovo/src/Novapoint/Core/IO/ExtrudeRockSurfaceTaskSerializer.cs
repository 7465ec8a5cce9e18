namespace Cyvovo.Novapoint.Core.IO
{
    using Cyvovo.Core.UnitTransformationWrapper;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the rock surface extrusion task.
    /// </summary>
    public class ExtrudeRockSurfaceTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "ROCK_EXTRUSION_TOOL";

        /// <summary>
        /// The name of the depth property.
        /// </summary>
        private const string DEPTH_PROPERTY = "DEPTH";

        /// <summary>
        /// The name of the calculation basis property.
        /// </summary>
        private const string GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY = "CALCBASIS";

        /// <summary>
        /// The property definition for the depth.
        /// </summary>
        private TaskPropertyDefinition m_DepthDefinition;

        /// <summary>
        /// The property definition for the ground surface.
        /// </summary>
        private TaskPropertyDefinition m_GroundSurfacePropertyDefinition;

        /// <summary>
        /// The property definition for the origin surface's feature identifier.
        /// </summary>
        private TaskPropertyDefinition m_OriginAreaFeatureIdDefinition;

        /// <summary>
        /// The property definition for the output feature type identifier.
        /// </summary>
        private TaskPropertyDefinition m_OutputFeatureTypeIdPropertyDefinition;

        /// <summary>
        /// The name of the origin area feature Id.
        /// </summary>
        private const string ORIGINAREAFEATUREID_PROPERTY = "OriginAreaFeatureId";

        /// <summary>
        /// The name of the output feature type identifier property.
        /// </summary>
        private const string OUTPUT_FEATURETYPE_ID_PROPERTY = "OUTPUT_FEATURETYPE_ID";

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME =
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ExtrudeRockSurfaceTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties.Resources.ExtrudeRockSurfaceTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtrudeRockSurfaceTaskSerializer"/> class.
        /// </summary>
        public ExtrudeRockSurfaceTaskSerializer()
        {
        }

        /// <summary>
        /// Gets or sets the depth.
        /// </summary>
        /// <value>The depth.</value>
        public double Depth
        {
            get
            {
                // A missing depth reads as 0, so an unset depth is the same as a zero depth to
                // callers.
                var dValue = this.GetDoubleProperty(this.m_DepthDefinition);
                return dValue ?? 0;
            }

            set => this.SetDoubleProperty(this.m_DepthDefinition, value);
        }

        /// <summary>
        /// Gets or sets the ground surface selection.
        /// </summary>
        /// <value>The ground surface selection.</value>
        public QuadriSelection GroundSurfaceSelection
        {
            // Although the field is named for the ground surface, its property key is CALCBASIS,
            // and that key is what gets stored.
            get => this.GetSelection(this.m_GroundSurfacePropertyDefinition);
            set => this.SetSelection(this.m_GroundSurfacePropertyDefinition, value);
        }

        /// <summary>
        /// Gets or sets the origin surface's feature identifier.
        /// </summary>
        /// <value>The value.</value>
        public int OriginAreaFeatureId
        {
            get
            {
                // A missing identifier reads as 0, and the value is cast to int.
                var iValue = this.GetIntegerProperty(this.m_OriginAreaFeatureIdDefinition);
                return (int) (iValue ?? 0);
            }
            set => this.SetIntegerProperty(this.m_OriginAreaFeatureIdDefinition, value);
        }

        /// <summary>
        /// Gets or sets the output feature type identifier.
        /// </summary>
        /// <value>The value.</value>
        public int OutputFeatureTypeId
        {
            get
            {
                // A missing value reads as 0, the same as the origin area identifier.
                var iValue = this.GetIntegerProperty(this.m_OutputFeatureTypeIdPropertyDefinition);
                return (int) (iValue ?? 0);
            }
            set => this.SetIntegerProperty(this.m_OutputFeatureTypeIdPropertyDefinition, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The stored key for the ground surface is CALCBASIS, the same key text the contour
            // line task uses; renaming it would break reading saved values.
            this.m_GroundSurfacePropertyDefinition = new TaskPropertyDefinition(GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties
                    .Resources.GROUNDSURFACE_EXTRUDEROCKSURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            this.m_OutputFeatureTypeIdPropertyDefinition = new TaskPropertyDefinition(OUTPUT_FEATURETYPE_ID_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources
                    .OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
            // Depth is an absolute-height measurement defined with the same two flags as the check
            // quality values.
            this.m_DepthDefinition = new TaskPropertyDefinition(DEPTH_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.DEPTH_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.DEPTH_PROPERTY_DESCRIPTION,
                MeasurementType.AbsoluteHeight,
                true,
                true
                );
            this.m_OriginAreaFeatureIdDefinition = new TaskPropertyDefinition(ORIGINAREAFEATUREID_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.ORIGINAREAFEATUREID_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties
                    .Resources.ORIGINAREAFEATUREID_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);
          
            // All four properties are listed here, in the order ground surface, output type,
            // depth, origin area.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_GroundSurfacePropertyDefinition,
                this.m_OutputFeatureTypeIdPropertyDefinition,
                this.m_DepthDefinition,
                this.m_OriginAreaFeatureIdDefinition
            });
        }
    }
}
