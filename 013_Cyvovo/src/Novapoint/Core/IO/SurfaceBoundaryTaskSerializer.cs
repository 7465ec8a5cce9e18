using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// A task serializer for a surface boundary task.
	/// </summary>
	public class SurfaceBoundaryTaskSerializer : TaskSerializerBase
	{
		#region Constants
		/// <summary>
		/// Localized name and description; TAG below is the fixed identifier used in the config
		/// file.
		/// </summary>
		private readonly  String DESCRIPTION  = Resources.SurfaceBoundaryTaskSerializer_DESCRIPTION;
		private readonly String NAME = Resources.SurfaceBoundaryTaskSerializer_NAME;
		/// <summary>
		/// The tag
		/// </summary>
		private const String TAG = "SURFACE_BOUNDARY";
		private const String INPUTFEATURES_PROPERTY = "INPUTFEATURES";
		#endregion

		#region Variables

		private BuildProperties m_BuildSettings;
		private TaskPropertyDefinition m_IntputFeaturesPropertyDefinition;

		private TinProperties m_TinSettings;
		#endregion

		#region Properties
		/// <summary>
		/// Initializes the definition.
		/// </summary>
		/// <returns></returns>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			List<TaskPropertyDefinition> taskPropertyDefinitions = new List<TaskPropertyDefinition>();
			// Only the input selection is defined here; the TIN and build settings add their own
			// properties to the definition afterwards.
			m_IntputFeaturesPropertyDefinition = new TaskPropertyDefinition(INPUTFEATURES_PROPERTY,
			                                                                Resources.INPUTFEATURES_PROPERTY_CAPTION,
			                                                                Resources.INPUTFEATURES_PROPERTY_DESCRIPTION,
			                                                                TaskPropertyType.NormalInputQuery);
			// The helper objects take this serializer so their accessors read and write through
			// it; they are only available once InitializeDefinition has run, and before that both
			// getters return null.
			m_TinSettings = new TinProperties(this);
			m_BuildSettings = new BuildProperties(this);
			taskPropertyDefinitions.Add(m_IntputFeaturesPropertyDefinition);
			TaskTypeDefinition definition = new TaskTypeDefinition(TAG, NAME, DESCRIPTION, taskPropertyDefinitions);
			// Must run after the definition exists, since these calls append their static property
			// definitions to it.
			TinProperties.SetupPropertyDefinitions(definition);
			BuildProperties.SetupPropertyDefinitions(definition);
			return definition;
		}

		/// <summary>
		/// Gets the build settings.
		/// </summary>
		/// <value>
		/// The build settings.
		/// </value>
		public BuildProperties BuildSettings
		{
			get
			{
				return m_BuildSettings;
			}
		}

		/// <summary>
		/// Gets or sets the input features selection.
		/// </summary>
		/// <value>
		/// The input features selection.
		/// </value>
		public QuadriSelection InputFeaturesSelection
		{
			get
			{
				return GetSelection(m_IntputFeaturesPropertyDefinition);
			}
			set
			{
				SetSelection(m_IntputFeaturesPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets the tin settings.
		/// </summary>
		/// <value>
		/// The tin settings.
		/// </value>
		public TinProperties TinSettings
		{
			get
			{
				return m_TinSettings;
			}
		}

		#endregion
	}
}
