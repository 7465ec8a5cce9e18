/*
 * Defines the settings of a simple alignment task and exposes them as typed properties stored
 * through the TaskSerializerBase get and set helpers. InitializeDefinition creates six property
 * definitions, keeps each in a field and registers them, in a fixed order, in a TaskTypeDefinition
 * tagged with TAG. Each accessor passes its field's definition instance to a base helper, so the
 * fields stay null until InitializeDefinition has assigned them. When nothing is stored, reads
 * fall back to defaults: 0 for the two feature type ids, 10.0 for both intervals and false for the
 * station flag.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// A task serializer for a simple alignment design.
	/// </summary>
	public class SimpleAlignmentTaskserializer : TaskSerializerBase
	{
		#region Constants
		/// <summary>
		/// Tag name for Service in the config file.
		/// </summary>
		public const String TAG = "SimpleAlignmentInbox";
		/// <summary>
		/// These keys identify each stored value, while the captions and descriptions shown to
		/// users come from Resources and can change without affecting stored data.
		/// </summary>
		private const String ALIGNMENTFEATURETYPEID_PROPERTY = "ALIGNMENTFEATURETYPEID";
		private const String ALIGNMENTINTERVAL_PROPERTY = "ALIGNMENTINTERVAL";
		private const String CREATESTATIONFEATURES_PROPERTY = "CREATESTATIONFEATURES";
		private const String DESIGNCURVES_PROPERTY = "DESIGNCURVES";
		private const String STATION_INTERVAL_PROPERTY = "STATION_INTERVAL";
		private const String STATIONFEATURETYPEID_PROPERTY = "STATIONFEATURETYPEID";
		/// <summary>
		/// NAME and DESCRIPTION are readonly instance fields rather than consts because resource
		/// strings are not compile-time constants; together with TAG they label the task type built
		/// in InitializeDefinition.
		/// </summary>
		private readonly  String DESCRIPTION  = Resources.SimpleAlignmentTaskserializer_DESCRIPTION;
		private readonly String NAME = Resources.SimpleAlignmentTaskserializer_NAME;

		#endregion
		#region variables
		/// <summary>
		/// Each field holds the definition instance created in InitializeDefinition, and the
		/// matching accessor hands that same instance to the base helpers, so the field is the link
		/// between a typed property and its stored value.
		/// </summary>
		private TaskPropertyDefinition m_AlignmentFeatureTypeIdPropertyDefinition;
		private TaskPropertyDefinition m_AlignmentIntervalDefinition;
		private TaskPropertyDefinition m_CreateStationFeaturesPropertyDefinition;
		private TaskPropertyDefinition m_DesignCurvesPropertyDefinition;
		private TaskPropertyDefinition m_StationFeatureTypeIdPropertyDefinition;
		private TaskPropertyDefinition m_StationIntervalDefinition;
		#endregion

		#region Properties
		/// <inheritdoc />
		protected override TaskTypeDefinition InitializeDefinition()
		{
			// A NormalInputQuery definition, read and written as a QuadriSelection by
			// DesignCurveSelection rather than as a scalar.
			m_DesignCurvesPropertyDefinition = new TaskPropertyDefinition(DESIGNCURVES_PROPERTY,
			                                                              Resources.DESIGNCURVES_PROPERTY_CAPTION,
			                                                              Resources.DESIGNCURVES_PROPERTY_DESCRIPTION,
			                                                              TaskPropertyType.NormalInputQuery);
			m_AlignmentFeatureTypeIdPropertyDefinition = new TaskPropertyDefinition(ALIGNMENTFEATURETYPEID_PROPERTY,
			                                                                        Resources.
				                                                                        ALIGNMENTFEATURETYPEID_PROPERTY_CAPTION,
			                                                                        Resources.
				                                                                        ALIGNMENTFEATURETYPEID_PROPERTY_DESCRIPTION,
			                                                                        TaskPropertyType.Integer);
			// Defined as a Length measurement with the same two true flags that the station
			// interval uses; AlignmentInterval reads it with GetDoubleProperty.
			m_AlignmentIntervalDefinition = new TaskPropertyDefinition(ALIGNMENTINTERVAL_PROPERTY,
			                                                           Resources.ALIGNMENTINTERVAL_PROPERTY_CAPTION,
			                                                           Resources.ALIGNMENTINTERVAL_PROPERTY_DESCRIPTION,
			                                                           MeasurementType.Length, true, true);
			// A Boolean definition backing CreateStationFeatures.
			m_CreateStationFeaturesPropertyDefinition = new TaskPropertyDefinition(CREATESTATIONFEATURES_PROPERTY,
			                                                                       Resources.
				                                                                       CREATESTATIONFEATURES_PROPERTY_CAPTION,
			                                                                       Resources.
				                                                                       CREATESTATIONFEATURES_PROPERTY_DESCRIPTION,
			                                                                       TaskPropertyType.Boolean);
			m_StationFeatureTypeIdPropertyDefinition = new TaskPropertyDefinition(STATIONFEATURETYPEID_PROPERTY,
			                                                                      Resources.
				                                                                      STATIONFEATURETYPEID_PROPERTY_CAPTION,
			                                                                      Resources.
				                                                                      STATIONFEATURETYPEID_PROPERTY_DESCRIPTION,
			                                                                      TaskPropertyType.Integer);
			m_StationIntervalDefinition = new TaskPropertyDefinition(STATION_INTERVAL_PROPERTY,
			                                                         Resources.STATION_INTERVAL_PROPERTY_CAPTION,
			                                                         Resources.STATION_INTERVAL_PROPERTY_DESCRIPTION,
			                                                         MeasurementType.Length, true, true);
			// The array order sets the order in which the six properties appear in the task type
			// definition.
			TaskTypeDefinition definition = new TaskTypeDefinition(TAG, NAME, DESCRIPTION,
			                                                       new[]
			                                                       	{
			                                                       		m_DesignCurvesPropertyDefinition,
			                                                       		m_AlignmentFeatureTypeIdPropertyDefinition,
			                                                       		m_AlignmentIntervalDefinition,
			                                                       		m_CreateStationFeaturesPropertyDefinition,
			                                                       		m_StationFeatureTypeIdPropertyDefinition,
			                                                       		m_StationIntervalDefinition
			                                                       	});
			return definition;
		}

		/// <summary>
		/// Gets or sets the Alignment featuretype id.
		/// </summary>
		/// <value>
		/// The feature type id of the Alignment.
		/// </value>
		public int AlignmentFeatureTypeId
		{
			get
			{
				int? value = GetIntegerProperty(m_AlignmentFeatureTypeIdPropertyDefinition);
				// An unset value and an explicit 0 read back the same, so callers cannot tell the
				// two apart.
				return value == null ? 0 : value.Value;
			}
			set
			{
				SetIntegerProperty(m_AlignmentFeatureTypeIdPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the Alignment interval.
		/// </summary>
		/// <value>
		/// The Alignment interval in meters.
		/// </value>
		public double AlignmentInterval
		{
			get
			{
				double? value = GetDoubleProperty(m_AlignmentIntervalDefinition);
				// Trace: with no stored value the getter returns 10.0; after setting 25.0 it
				// returns 25.0.
				return value == null ? 10.0d : value.Value;
			}
			set
			{
				SetDoubleProperty(m_AlignmentIntervalDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [create station features].
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [create station features]; otherwise, <c>false</c>.
		/// </value>
		public bool CreateStationFeatures
		{
			// Marshals the getter's return value and the setter's parameter as a single byte, so
			// unmanaged callers see a one-byte boolean.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool? value = GetBooleanProperty(m_CreateStationFeaturesPropertyDefinition);
				// Both null and a stored false read as false, so the flag is only true when true
				// was explicitly stored.
				return value != null && value.Value;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				SetBooleanProperty(m_CreateStationFeaturesPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the Alignment curve selection.
		/// </summary>
		/// <value>
		/// The Alignment curve selection.
		/// </value>
		public QuadriSelection DesignCurveSelection
		{
			get
			{
				// No default is applied here; the getter returns exactly what GetSelection yields
				// for the design curves definition.
				return GetSelection(m_DesignCurvesPropertyDefinition);
			}
			set
			{
				SetSelection(m_DesignCurvesPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the station featuretype id.
		/// </summary>
		/// <value>
		/// The station featuretype id.
		/// </value>
		public int StationFeatureTypeId
		{
			get
			{
				int? value = GetIntegerProperty(m_StationFeatureTypeIdPropertyDefinition);
				// Uses the same null-to-0 fallback as AlignmentFeatureTypeId.
				return value == null ? 0 : value.Value;
			}
			set
			{
				SetIntegerProperty(m_StationFeatureTypeIdPropertyDefinition, value);
			}
		}

		/// <summary>
		/// Gets or sets the station interval.
		/// </summary>
		/// <value>
		/// The station interval in meters.
		/// </value>
		public double StationInterval
		{
			get
			{
				double? value = GetDoubleProperty(m_StationIntervalDefinition);
				// Uses the same 10.0 fallback as AlignmentInterval, so an unset station interval
				// and an unset alignment interval read alike.
				return value == null ? 10.0d : value.Value;
			}
			set
			{
				SetDoubleProperty(m_StationIntervalDefinition, value);
			}
		}

		#endregion
	}
}
