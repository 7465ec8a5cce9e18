using System;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Surface detail settings of a task.
	/// </summary>
	public class SurfaceDetailProperties : PropertiesBase
	{
		#region Constants

		/// <summary>
		/// These keys are stored as they stand, including the spelling "DETIAL"; changing the text
		/// breaks reading of settings saved under it.
		/// </summary>
		private const String ADDPOINTALONGARCSEGMENT_PROPERTY =
			"SURFACEPATCHSETTINGS.TINSETTINGS.SURFACEDETIALSETTINGS.ADDPOINTALONGARCSEGMENT";

		private const String ADDPOINTALONGLINESEGMENT_PROPERTY =
			"SURFACEPATCHSETTINGS.TINSETTINGS.SURFACEDETIALSETTINGS.ADDPOINTALONGLINESEGMENT";

		private const String ARCDISTANCE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.SURFACEDETIALSETTINGS.ARCDISTANCE";
		private const String LINEDISTANCE_PROPERTY = "SURFACEPATCHSETTINGS.TINSETTINGS.SURFACEDETIALSETTINGS.LINEDISTANCE";
		/// <summary>
		/// The definitions are static and shared by every instance, so all serializers add the same
		/// definition objects.
		/// </summary>
		private static readonly TaskPropertyDefinition m_AddPointAlongArcSegmentPropertyDefinition =
			new TaskPropertyDefinition(ADDPOINTALONGARCSEGMENT_PROPERTY, Resources.AddPointAlongArcSegment_PROPERTY_CAPTION,
			                           Resources.AddPointAlongArcSegment_PROPERTY_DESCRIPTION,
			                           TaskPropertyType.Boolean);
		private static readonly TaskPropertyDefinition m_AddPointAlongLineSegmentPropertyDefinition =
			new TaskPropertyDefinition(ADDPOINTALONGLINESEGMENT_PROPERTY, Resources.AddPointAlongLineSegment_PROPERTY_CAPTION,
			                           Resources.AddPointAlongLineSegment_PROPERTY_DESCRIPTION,
			                           TaskPropertyType.Boolean);
		private static readonly TaskPropertyDefinition m_ArcDistancePropertyDefinition =
			new TaskPropertyDefinition(ARCDISTANCE_PROPERTY, Resources.ArcDistance_PROPERTY_CAPTION,
			                           Resources.ArcDistance_PROPERTY_DESCRIPTION,
			                           MeasurementType.Length, true, true);
		private static readonly TaskPropertyDefinition m_LineDistancePropertyDefinition =
			new TaskPropertyDefinition(LINEDISTANCE_PROPERTY, Resources.LineDistance_PROPERTY_CAPTION,
			                           Resources.LineDistance_PROPERTY_DESCRIPTION,
			                           MeasurementType.Length, true, true);

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SurfaceDetailProperties"/> class.
		/// </summary>
		/// <param name="serializer">The serializer.</param>
		public SurfaceDetailProperties(TaskSerializerBase serializer)
			: base(serializer)
		{
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Gets or sets a value indicating whether [add point along arc segment].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [add point along arc segment]; otherwise, <c>false</c>.
		/// </value>
		public bool AddPointAlongArcSegment
		{
			get
			{
				bool? value = Serializer.GetBooleanProperty(m_AddPointAlongArcSegmentPropertyDefinition);
				// A missing flag reads as false, so no extra points are added unless the flag is
				// explicitly set.
				return value != null && value.Value;
			}
			set
			{
				Serializer.SetBooleanProperty(m_AddPointAlongArcSegmentPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [add point along line segment].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [add point along line segment]; otherwise, <c>false</c>.
		/// </value>
		public bool AddPointAlongLineSegment
		{
			get
			{
				bool? value = Serializer.GetBooleanProperty(m_AddPointAlongLineSegmentPropertyDefinition);
				return value != null && value.Value;
			}
			set
			{
				Serializer.SetBooleanProperty(m_AddPointAlongLineSegmentPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the arc distance.
		/// </summary>
		/// <value>
		/// The arc distance.
		/// </value>
		public double ArcDistance
		{
			get
			{
				double? value = Serializer.GetDoubleProperty(m_ArcDistancePropertyDefinition);
				// With no stored value the arc distance reads as 0.1; nothing is written back.
				return value == null ? 0.1 : value.GetValueOrDefault();
			}
			set
			{
				Serializer.SetDoubleProperty(m_ArcDistancePropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the line distance.
		/// </summary>
		/// <value>
		/// The line distance.
		/// </value>
		public double LineDistance
		{
			get
			{
				double? value = Serializer.GetDoubleProperty(m_LineDistancePropertyDefinition);
				// With no stored value the line distance reads as 5.0, fifty times the arc
				// default.
				return value == null ? 5.0 : value.GetValueOrDefault();
			}
			set
			{
				Serializer.SetDoubleProperty(m_LineDistancePropertyDefinition, value);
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
			// Fails fast on null before any property is added, so the definition is never left
			// half-filled.
			if(taskTypeDefinition == null)
			{
				throw new ArgumentNullException("taskTypeDefinition");
			}
			// Each flag is added just before the distance it controls, which keeps the pairs
			// together in the definition's order.
			taskTypeDefinition.AddProperty(m_AddPointAlongArcSegmentPropertyDefinition);
			taskTypeDefinition.AddProperty(m_ArcDistancePropertyDefinition);
			taskTypeDefinition.AddProperty(m_AddPointAlongLineSegmentPropertyDefinition);
			taskTypeDefinition.AddProperty(m_LineDistancePropertyDefinition);
		}
		#endregion


	}
}
