namespace Cyvovo.Novapoint.Tools
{
	using Novapoint = global::Cyvovo.Novapoint;

	/// <summary>
	/// Saved settings of a water drop flow path task: the surface, the drop's start position and
	/// the feature type of the path.
	/// </summary>
	public class WaterDropTaskSerializer : Novapoint.Core.TaskSerializerBase
	{
		/// <summary>
		/// Tag name for WaterDrop serializer
		/// </summary>
		public const string TAG = "WaterDrop";

		/// <summary>
		/// Name and description come from resources, so they follow the UI language rather than
		/// being fixed text.
		/// </summary>
		private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropName;
		private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropDesc;
		
		/// <summary>
		/// Name for the input attachment containing the surface
		/// </summary>
		private const string SURFACE_PROPERTY = "SURFACE_PROPERTY";
		
		/// <summary>
		/// Name for the drop's position x
		/// </summary>
		private const string DROP_POS_X_PROPERTY = "DROP_POS_X_PROPERTY";

		/// <summary>
		/// Name for the drop's position y
		/// </summary>
		private const string DROP_POS_Y_PROPERTY = "DROP_POS_Y_PROPERTY";

		/// <summary>
		/// Name for the feature type id of the drop path.
		/// </summary>
		private const string DROP_PATH_FEATURTYPEID_PROPERTY = "DROP_PATH_FEATURTYPEID_PROPERTY";

		private Novapoint.Core.TaskPropertyDefinition m_surfaceProperty;
		private Novapoint.Core.TaskPropertyDefinition m_dropPosXProperty;
		private Novapoint.Core.TaskPropertyDefinition m_dropPosYProperty;
		private Novapoint.Core.TaskPropertyDefinition m_dropPathFeatureTypeId;

		/// <summary>
		/// Initialize the task type definition.
		/// </summary>
		/// <returns>Returns a new task type definition.</returns>
		protected override Novapoint.Core.TaskTypeDefinition InitializeDefinition()
		{
			// Surface, X and Y are handed to the task type definition; their keys must stay
			// unchanged or saved tasks lose these values.
			m_surfaceProperty = new Novapoint.Core.TaskPropertyDefinition(
				SURFACE_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropSurfaceCaption,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropSurfaceDesc,
				Novapoint.Core.TaskPropertyType.String);

			m_dropPosXProperty = new Novapoint.Core.TaskPropertyDefinition(
				DROP_POS_X_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropPosX,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropPosX,
				Novapoint.Core.TaskPropertyType.Double);

			m_dropPosYProperty = new Novapoint.Core.TaskPropertyDefinition(
				DROP_POS_Y_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropPosY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WaterDropPosY,
				Novapoint.Core.TaskPropertyType.Double);

			// Built like the other properties but left out of the array passed to the definition
			// below.
			m_dropPathFeatureTypeId = new Novapoint.Core.TaskPropertyDefinition(
				DROP_PATH_FEATURTYPEID_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedDropPathFeatureTypeId,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedDropPathFeatureTypeId,
				Novapoint.Core.TaskPropertyType.Integer);

			return new Novapoint.Core.TaskTypeDefinition
				   (TAG,
					NAME,
					DESCRIPTION,
					null,
					new[]{ m_surfaceProperty,
						   m_dropPosXProperty,
						   m_dropPosYProperty} );
		}

		/// <summary>
		/// Gets the id of feature type being used for the drop path FeatureMap
		/// </summary>
		public int DropPathFeatureTypeId
		{
			// A missing value reads as 0, so 0 cannot be told apart from "never set".
			get	{ return GetIntegerProperty(m_dropPathFeatureTypeId) ?? 0; }
			set { SetIntegerProperty(m_dropPathFeatureTypeId, value); }
		}

		/// <summary>
		/// Gets the x coordinate of the drop
		/// </summary>
		public double DropPosX
		{
			// An unset X reads as 0.0, the same as a drop placed at X = 0.
			get	{ return GetDoubleProperty(m_dropPosXProperty) ?? 0.0; }
			set { SetDoubleProperty(m_dropPosXProperty, value); }
		}

		/// <summary>
		/// Gets the y coordinate of the drop
		/// </summary>
		public double DropPosY
		{
			// An unset Y reads as 0.0, the same as a drop placed at Y = 0.
			get	{ return GetDoubleProperty(m_dropPosYProperty) ?? 0.0; }
			set { SetDoubleProperty(m_dropPosYProperty, value); }
		}

		/// <summary>
		/// Gets or sets the surface selection
		/// </summary>
		public Novapoint.Core.QuadriSelection SurfaceSelection
		{
			// The surface is stored as a selection under a STRING property named SURFACE_PROPERTY.
			get { return GetSelection(m_surfaceProperty); }
			set { SetSelection(m_surfaceProperty, value); }
		}
	}
}
