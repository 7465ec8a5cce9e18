namespace Cyvovo.Novapoint.Tools
{
	using Novapoint = global::Cyvovo.Novapoint;

	/// <summary>
	/// Saved settings of a watershed analysis task: the surface and the feature type id.
	/// </summary>
	public class WatershedAnalyzerTaskSerializer : Novapoint.Core.TaskSerializerBase
	{
		/// <summary>
		/// Tag name for WatershedAnalyzer serializer
		/// </summary>
		public const string TAG = "WatershedAnalyzer";

		private readonly string NAME = Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzer_NAME;
		private readonly string DESCRIPTION = Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzer_DESC;
		
		/// <summary>
		/// Name for the input attachment containing the surface
		/// </summary>
		private const string SURFACE_PROPERTY = "SURFACE_PROPERTY";

		/// <summary>
		/// Name for the input feature type
		/// </summary>
		private const string FEATURTYPEID_PROPERTY = "FEATURTYPEID_PROPERTY";

		private Novapoint.Core.TaskPropertyDefinition m_surfaceProperty;
		private Novapoint.Core.TaskPropertyDefinition m_featureTypeId;

		/// <summary>
		/// Initialize the task type definition.
		/// </summary>
		/// <returns>Returns a new task type definition.</returns>
		protected override Novapoint.Core.TaskTypeDefinition InitializeDefinition()
		{
			// The surface key matches the water drop task's key, but each task keeps its own
			// definition.
			m_surfaceProperty = new Novapoint.Core.TaskPropertyDefinition(
				SURFACE_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzerSurfaceCaption,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzerSurfaceDesc,
				Novapoint.Core.TaskPropertyType.String);

			// Built like the surface property but not included in the array passed to the
			// definition below.
			m_featureTypeId = new Novapoint.Core.TaskPropertyDefinition
				(FEATURTYPEID_PROPERTY,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzer_FeatureTypeId_Name,
				Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedAnalyzer_FeatureTypeId_Desc,
				Novapoint.Core.TaskPropertyType.Integer);

			return new Novapoint.Core.TaskTypeDefinition
				   (TAG,
					NAME,
					DESCRIPTION,
					null,
					new[]{ m_surfaceProperty});
		}

		/// <summary>
		/// Gets or sets the surface selection
		/// </summary>
		public Novapoint.Core.QuadriSelection SurfaceSelection
		{
			get { return GetSelection(m_surfaceProperty); }
			set { SetSelection(m_surfaceProperty, value); }
		}

		/// <summary>
		/// Gets or sets the feature type id
		/// </summary>
		public int FeatureTypeId
		{
			// A missing value reads as 0, which cannot be told apart from a stored 0.
			get { return GetIntegerProperty(m_featureTypeId) ?? 0; }
			set { SetIntegerProperty(m_featureTypeId, value); }
		}
	}
}
