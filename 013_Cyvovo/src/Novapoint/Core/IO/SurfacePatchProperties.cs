using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Surface patch settings of a task.
	/// </summary>
	public class SurfacePatchProperties : PropertiesBase
	{
		#region Variables

		private readonly BuildProperties m_BuildSettings;

		private readonly GridProperties m_GridSettings;
		private readonly TinProperties m_TinSettings;
		#endregion
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SurfacePatchProperties" /> class.
		/// </summary>
		/// <param name="serializer">The serializer.</param>
		public SurfacePatchProperties(TaskSerializerBase serializer)
			: base(serializer)
		{
			// All three helpers share the owning serializer, so their values live in that
			// serializer's task definition and not in this object.
			m_BuildSettings = new BuildProperties(serializer);
			m_TinSettings = new TinProperties(serializer);
			m_GridSettings = new GridProperties(serializer);
		}
		#endregion
		#region Accessors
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
		/// Gets the grid settings.
		/// </summary>
		/// <value>
		/// The grid settings.
		/// </value>
		public GridProperties GridSettings
		{
			get
			{
				return m_GridSettings;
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
		#region Public methods
		/// <summary>
		/// Setups the property definitions.
		/// </summary>
		/// <param name="taskTypeDefinition">The task type definition.</param>
		internal new static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
		{
			if(taskTypeDefinition == null)
			{
				throw new ArgumentNullException("taskTypeDefinition");
			}
			// The build, TIN and grid properties are added in this order, which sets their order
			// in the definition.
			BuildProperties.SetupPropertyDefinitions(taskTypeDefinition);
			TinProperties.SetupPropertyDefinitions(taskTypeDefinition);
			GridProperties.SetupPropertyDefinitions(taskTypeDefinition);
		}
		#endregion
	}
}
