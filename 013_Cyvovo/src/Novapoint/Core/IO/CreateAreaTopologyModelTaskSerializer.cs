namespace Cyvovo.Novapoint.Core.IO
{
    using System;
    using Cyvovo.Novapoint.Core.IO.Properties;

    /// <summary>
    /// Task serializer for the "CreateAreaTopologyModel"-Command
    /// </summary>
    public class CreateAreaTopologyModelTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// The task type identifier.
        /// </summary>
        public const string TAG = "CreateAreaTopologyModel";

        /// <summary>
        /// The name of the curve feature property.
        /// </summary>
        private const string CURVE_FEATURE_PROPERTY = "CURVE_FEATURE";

        /// <summary>
        /// The name of the result property.
        /// </summary>
        private const string RESULT_FEATURE_PROPERTY = "RESULT_FEATURE";

        /// <summary>
        /// The name of the surface feature property.
        /// </summary>
        private const string SURFACE_FEATURE_PROPERTY = "SURFACE_FEATURE";

        /// <summary>
        /// The property definition for the curve features.
        /// </summary>
        private TaskPropertyDefinition m_CurveFeature;

        /// <summary>
        /// The property definition for the result features.
        /// </summary>
        private TaskPropertyDefinition m_ResultFeature;

        /// <summary>
        /// The property definition for the surface features.
        /// </summary>
        private TaskPropertyDefinition m_SurfaceFeature;

        /// <summary>
        /// The task name.
        /// </summary>
        private readonly string NAME =
            Cyvovo.Novapoint.Core.IO.Properties.Resources.CreateAreaTopologyModelTaskSerializer_NAME;

        /// <summary>
        /// The task description.
        /// </summary>
        private readonly string DESCRIPTION =
            Cyvovo.Novapoint.Core.IO.Properties
                .Resources.CreateAreaTopologyModelTaskSerializer_DESCRIPTION;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateAreaTopologyModelTaskSerializer"/> class.
        /// </summary>
        public CreateAreaTopologyModelTaskSerializer()
        {
        }

        /// <summary>
        /// Gets or sets the feature query for the base lines.
        /// </summary>
        /// <value>The base line's selection.</value>
        [Obsolete("Use CurveFeatureSelection instead")]
        public QuadriFeatureQuery CurveFeatures
        {
            // Both the obsolete query form and CurveFeatureSelection go through m_CurveFeature, so
            // a value written through one is read back through the other.
            get => this.GetSelectionProperty(this.m_CurveFeature);

            set => this.SetSelectionProperty(this.m_CurveFeature, value);
        }

        /// <summary>
        /// Gets or sets the selection for the base lines.
        /// </summary>
        /// <value>The base line's selection.</value>
        public QuadriSelection CurveFeatureSelection
        {
            // This is the replacement for CurveFeatures and uses the same stored property.
            get => this.GetSelection(this.m_CurveFeature);

            set => this.SetSelection(this.m_CurveFeature, value);
        }

        /// <summary>
        /// Gets or sets the feature where the triangulation result is copied into
        /// </summary>
        public QuadriFeatureQuery ResultFeatures
        {
            // The result property has no selection counterpart and no Obsolete mark, so the query
            // form is the only way to reach it.
            get => this.GetSelectionProperty(this.m_ResultFeature);
            set => this.SetSelectionProperty(this.m_ResultFeature, value);
        }

        /// <summary>
        /// Gets or sets the feature query of the result surface.
        /// </summary>
        /// <value>The result surface.</value>
        [Obsolete("Use SurfaceFeatureSelection instead")]
        public QuadriFeatureQuery SurfaceFeatures
        {
            // SurfaceFeatures and SurfaceFeatureSelection share m_SurfaceFeature and so read and
            // write the same stored value.
            get => this.GetSelectionProperty(this.m_SurfaceFeature);

            set => this.SetSelectionProperty(this.m_SurfaceFeature, value);
        }

        /// <summary>
        /// Gets or sets the selection of the result surface.
        /// </summary>
        /// <value>The result surface.</value>
        public QuadriSelection SurfaceFeatureSelection
        {
            get => this.GetSelection(this.m_SurfaceFeature);

            set => this.SetSelection(this.m_SurfaceFeature, value);
        }

        /// <summary>
        /// Initializes the task type definition.
        /// </summary>
        /// <returns>The initialized task type definition.</returns>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            this.m_CurveFeature = new TaskPropertyDefinition(CURVE_FEATURE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CURVE_FEATURE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties
                    .Resources.CURVE_FEATURE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            this.m_SurfaceFeature = new TaskPropertyDefinition(SURFACE_FEATURE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.SURFACE_FEATURE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources
                    .SURFACE_FEATURE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
            // Unlike curve and surface, the result is typed CreateFeature, not Selection.
            this.m_ResultFeature = new TaskPropertyDefinition(RESULT_FEATURE_PROPERTY,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.RESULT_FEATURE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties
                    .Resources.RESULT_FEATURE_PROPERTY_DESCRIPTION,
                TaskPropertyType.ResultQuery);
            // The array order is curve, surface, result.
            return new TaskTypeDefinition(TAG, this.NAME, this.DESCRIPTION, new[]
            {
                this.m_CurveFeature,
                this.m_SurfaceFeature,
                this.m_ResultFeature
            });
        }
    }
}
