using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Task serializer for a surface creation task
	/// </summary>
	public class SurfaceMergerTaskSerializer : TaskSerializerBase
	{
		#region Constants

		/// <summary>
		/// The tag of this tasktype
		/// </summary>
		public const String TAG = "SurfaceMergerDesign";

		/// <summary>
		/// Unlike the other serializers, the name and description are literal strings and are not
		/// localized.
		/// </summary>
		private const String NAME = "SurfaceMerger";
		private const String DESCRIPTION = "Task of designing a SurfaceMerger";
		/// <summary>
		/// The GEN key holds the path of the file where the merged surface is written.
		/// </summary>
		private const String GEN_PROPERTY = "GEN";
		private const String GROUNDSURFACE_PROPERTY = "GROUNDSURFACE";
		#endregion

		#region Variables
		private TaskPropertyDefinition m_GenPropertyDefinition;
		private TaskPropertyDefinition m_GroundSurfacePropertyDefinition;
		private TaskPropertyDefinition m_SecondSurfacePropertyDefinition;
		#endregion
		private const String SECONDSURFACE_PROPERTY = "SECONDSURFACE";
		#region Properties
		/// <summary>
		/// Initializes the definition.
		/// </summary>
		protected override TaskTypeDefinition InitializeDefinition()
		{
			m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY,
			                                                     Resources.GEN_PROPERTY_CAPTION, Resources.GEN_PROPERTY_DESCRIPTION,
			                                                     TaskPropertyType.String);
			m_GroundSurfacePropertyDefinition = new TaskPropertyDefinition(GROUNDSURFACE_PROPERTY,
			                                                               Resources.GROUNDSURFACE_PROPERTY_CAPTION,
			                                                               Resources.GROUNDSURFACE_PROPERTY_DESCRIPTION,
			                                                               TaskPropertyType.ResultQuery);
			// The second surface is defined like the ground surface; both are selections read back
			// as feature queries.
			m_SecondSurfacePropertyDefinition = new TaskPropertyDefinition(SECONDSURFACE_PROPERTY,
			                                                               Resources.SECONDSURFACE_PROPERTY_CAPTION,
			                                                               Resources.SECONDSURFACE_PROPERTY_DESCRIPTION,
			                                                               TaskPropertyType.ResultQuery);
			TaskTypeDefinition definition = new TaskTypeDefinition(TAG, NAME, DESCRIPTION,
			                                                       new[]
			                                                       	{
			                                                       		m_GenPropertyDefinition, m_GroundSurfacePropertyDefinition,
			                                                       		m_SecondSurfacePropertyDefinition,
			                                                       	});
			return definition;

		}
		/// <summary>
		/// Gets or sets the path of the GEN file where the surface will be stored.
		/// </summary>
		/// <value>
		/// The path of the GEN file.
		/// </value>
		public String GenFile
		{
			get
			{
				// No fallback is applied, so an unset path comes back as whatever
				// GetStringProperty returns for a missing value.
				return GetStringProperty(m_GenPropertyDefinition);
			}

			set
			{
				SetStringProperty(m_GenPropertyDefinition, value);
			}
		}
		/// <summary>
		/// Gets or sets the feature that defines the ground surface to work on.
		/// </summary>
		/// <value>
		/// The ground surface.
		/// </value>
		public QuadriFeatureQuery GroundSurface
		{
			get { return GetSelectionProperty(m_GroundSurfacePropertyDefinition); }

			set { SetSelectionProperty(m_GroundSurfacePropertyDefinition, value); }
		}
		/// <summary>
		/// Gets or sets the second surface feature selection.
		/// </summary>
		/// <value>
		/// The second surface feature selection.
		/// </value>
		public QuadriFeatureQuery SecondSurface
		{
			get { return GetSelectionProperty(m_SecondSurfacePropertyDefinition); }

			set { SetSelectionProperty(m_SecondSurfacePropertyDefinition, value); }
		}
		#endregion
	}
}
