/*
 * Maps the geometry settings of a network QA task onto typed C# properties that are backed by a
 * task serializer. Each setting has a static TaskPropertyDefinition that pairs a fixed key string
 * with caption and description resources and a value type. SetupPropertyDefinitions registers
 * every one of those shared definitions on a task type definition. An instance wraps the
 * serializer passed to the base class. Each getter asks the inherited Serializer for the value
 * under its definition and falls back to a hard-coded default when that value is null, and each
 * setter writes straight through. Most settings come as a Boolean flag plus a Double threshold,
 * and no getter consults one member of a pair when reading the other.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Class that is used to retrieve properties for network QA tasks from the serializer.
	/// </summary>
	public class NetworkGeometryProperties : PropertiesBase
	{
		/// <summary>
		/// Keeps no fields of its own. Every property below reads and writes through the inherited
		/// Serializer on each access, so nothing is cached between calls.
		/// </summary>
		public NetworkGeometryProperties( TaskSerializerBase serializer ) : base( serializer )
		{
		}

		/// <summary>
		/// Add the network geometry properties to the provided task type definition.
		/// </summary>
		/// <param name="taskTypeDefinition">Task type definition to add network geometry properties to</param>
		public static void SetupPropertyDefinitions( TaskTypeDefinition taskTypeDefinition )
		{
			// A null definition is rejected before any AddProperty call, so the method either adds
			// everything or adds nothing.
			if ( taskTypeDefinition == null )
			{
				throw new ArgumentNullException( "taskTypeDefinition" );
			}

			// Each call passes one of the static definition objects, so every task type set up
			// here receives the same instances. Thirty-four definitions are added in total, one
			// per field in PROPERTY_NAMES. How a repeated call on the same task type treats
			// definitions it already holds is decided by AddProperty.
			taskTypeDefinition.AddProperty( m_HasMaxVerticalDeltaBetwObjectsPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MaxVerticalDeltaBetwObjectsPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasSlopeLimitPropertyDefinition );
			taskTypeDefinition.AddProperty( m_SlopeLimitPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasSlopeLimitVariationPropertyDefinition );
			taskTypeDefinition.AddProperty( m_SlopeLimitVariationPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinAngleInXYplanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinAngleInXYplanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMaxAngleVariationInXYPlanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MaxAngleVariationInXYPlanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinAngleInZplanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinAngleInZplanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMaxAngleVariationInZPlanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MaxAngleVariationInZPlanPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinAngleBetwGeometryPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinAngleBetwGeometryPropertyDefinition );
			// These two Boolean switches have no matching Double threshold, unlike the flag and
			// value pairs around them.
			taskTypeDefinition.AddProperty( m_AllCoordMustHaveZvaluePropertyDefinition );
			taskTypeDefinition.AddProperty( m_CheckEndNodesPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinGeometricLengthPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinGeometricLengthPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinDistanceSubseqCoordPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinDistanceSubseqCoordPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasMinDistanceBetwObjectsPropertyDefinition );
			taskTypeDefinition.AddProperty( m_MinDistanceBetwObjectsPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasBufferZonePropertyDefinition );
			taskTypeDefinition.AddProperty( m_BufferZonePropertyDefinition );
			// The full-geometry-check flag is followed by two duplicated-geometry thresholds and
			// the snap distance, and none of these has a flag of its own.
			taskTypeDefinition.AddProperty( m_HasFullGeometryCheckPropertyDefinition );
			taskTypeDefinition.AddProperty( m_DuplicatedGeometryMeanDistanceThreshold );
			taskTypeDefinition.AddProperty( m_DuplicatedGeometryStandardDeviationThreshold );
			taskTypeDefinition.AddProperty( m_MaxSnapDistance );
			taskTypeDefinition.AddProperty( m_ValidateGeometryAgainstAreaOfInterestPropertyDefinition );
			taskTypeDefinition.AddProperty( m_HasDuplicateNodeThreshold );
			taskTypeDefinition.AddProperty( m_DuplicateNodeThreshold );
			// This is the only String-typed definition, and its property applies no default.
			taskTypeDefinition.AddProperty( m_RoadTypeOptions );
		}

		#region PROPERTY_NAMES
		/// <summary>
		/// Each constant is the key carried by the definition built on the following line, and the
		/// properties hand the definition to the serializer. Flags and their thresholds come in
		/// pairs: the Boolean first, then the Double.
		/// </summary>
		private const string HASVERTICALDELTABETWEENOBJECTS_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASVERTICALDELTABETWEENOBJECTS";
		private static readonly TaskPropertyDefinition m_HasMaxVerticalDeltaBetwObjectsPropertyDefinition = new TaskPropertyDefinition( HASVERTICALDELTABETWEENOBJECTS_PROPERTY, Resources.NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASVERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string VERTICALDELTABETWEENOBJECTS_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.VERTICALDELTABETWEENOBJECTS";
		private static readonly TaskPropertyDefinition m_MaxVerticalDeltaBetwObjectsPropertyDefinition = new TaskPropertyDefinition( VERTICALDELTABETWEENOBJECTS_PROPERTY, Resources.NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_VERTICALDELTABETWEENOBJECTS_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASSLOPELIMIT_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASSLOPELIMIT";
		private static readonly TaskPropertyDefinition m_HasSlopeLimitPropertyDefinition = new TaskPropertyDefinition( HASSLOPELIMIT_PROPERTY, Resources.NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string SLOPELIMIT_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.SLOPELIMIT";
		private static readonly TaskPropertyDefinition m_SlopeLimitPropertyDefinition = new TaskPropertyDefinition( SLOPELIMIT_PROPERTY, Resources.NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// The slope-variation pair reuses the HASSLOPELIMIT and SLOPELIMIT caption and description
		/// resources. Its caption and description therefore match the slope-limit pair, and only
		/// the key tells the two pairs apart.
		/// </summary>
		private const string HASSLOPELIMITVARIATION_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASSLOPELIMITVARIATION";
		private static readonly TaskPropertyDefinition m_HasSlopeLimitVariationPropertyDefinition = new TaskPropertyDefinition( HASSLOPELIMITVARIATION_PROPERTY, Resources.NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASSLOPELIMIT_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string SLOPELIMITVARIATION_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.SLOPELIMITVARIATION";
		private static readonly TaskPropertyDefinition m_SlopeLimitVariationPropertyDefinition = new TaskPropertyDefinition( SLOPELIMITVARIATION_PROPERTY, Resources.NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_SLOPELIMIT_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASMINANGLEINXYPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASMINANGLEINXYPLAN";
		private static readonly TaskPropertyDefinition m_HasMinAngleInXYplanPropertyDefinition = new TaskPropertyDefinition( HASMINANGLEINXYPLAN_PROPERTY, Resources.NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINANGLEINXYPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINANGLEINXYPLAN";
		private static readonly TaskPropertyDefinition m_MinAngleInXYplanPropertyDefinition = new TaskPropertyDefinition( MINANGLEINXYPLAN_PROPERTY, Resources.NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// Like the slope-variation pair, this XY angle-variation pair reuses the MINANGLEINXYPLAN
		/// caption and description resources and differs only by key.
		/// </summary>
		private const string HASMINANGLEVARIATIONINXYPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASMINANGLEVARIATIONINXYPLAN";
		private static readonly TaskPropertyDefinition m_HasMaxAngleVariationInXYPlanPropertyDefinition = new TaskPropertyDefinition( HASMINANGLEVARIATIONINXYPLAN_PROPERTY, Resources.NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINANGLEINXYPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINANGLEVARIATIONINXYPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINANGLEVARIATIONINXYPLAN";
		private static readonly TaskPropertyDefinition m_MaxAngleVariationInXYPlanPropertyDefinition = new TaskPropertyDefinition( MINANGLEVARIATIONINXYPLAN_PROPERTY, Resources.NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINANGLEINXYPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASMINANGLEINZPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASMINANGLEINZPLAN";
		private static readonly TaskPropertyDefinition m_HasMinAngleInZplanPropertyDefinition = new TaskPropertyDefinition( HASMINANGLEINZPLAN_PROPERTY, Resources.NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINANGLEINZPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINANGLEINZPLAN";
		private static readonly TaskPropertyDefinition m_MinAngleInZplanPropertyDefinition = new TaskPropertyDefinition( MINANGLEINZPLAN_PROPERTY, Resources.NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// This Z angle-variation pair reuses the MINANGLEINZPLAN caption and description resources
		/// in the same way.
		/// </summary>
		private const string HASMINANGLEVARIATIONINZPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASMINANGLEVARIATIONINZPLAN";
		private static readonly TaskPropertyDefinition m_HasMaxAngleVariationInZPlanPropertyDefinition = new TaskPropertyDefinition( HASMINANGLEVARIATIONINZPLAN_PROPERTY, Resources.NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINANGLEINZPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINANGLEVARIATIONINZPLAN_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINANGLEVARIATIONINZPLAN";
		private static readonly TaskPropertyDefinition m_MaxAngleVariationInZPlanPropertyDefinition = new TaskPropertyDefinition( MINANGLEVARIATIONINZPLAN_PROPERTY, Resources.NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINANGLEINZPLAN_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASMINANGLEBETWGEOMETRY_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASMINANGLEBETWGEOMETRY";
		private static readonly TaskPropertyDefinition m_HasMinAngleBetwGeometryPropertyDefinition = new TaskPropertyDefinition( HASMINANGLEBETWGEOMETRY_PROPERTY, Resources.NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINANGLEBETWGEOMETRY_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINANGLEBETWGEOMETRY";
		private static readonly TaskPropertyDefinition m_MinAngleBetwGeometryPropertyDefinition = new TaskPropertyDefinition( MINANGLEBETWGEOMETRY_PROPERTY, Resources.NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINANGLEBETWGEOMETRY_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// This is a lone Boolean with no threshold, and its property treats an unset value as
		/// true.
		/// </summary>
		private const string ALLCOORDMUSTHAVEZVALUE_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.ALLCOORDMUSTHAVEZVALUE";
		private static readonly TaskPropertyDefinition m_AllCoordMustHaveZvaluePropertyDefinition = new TaskPropertyDefinition( ALLCOORDMUSTHAVEZVALUE_PROPERTY, Resources.NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_ALLCOORDMUSTHAVEZVALUE_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );

		private const string CHECKENDNODES_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.CHECKENDNODES";
		private static readonly TaskPropertyDefinition m_CheckEndNodesPropertyDefinition = new TaskPropertyDefinition( CHECKENDNODES_PROPERTY, Resources.NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_CHECKENDNODES_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );

		/// <summary>
		/// This key begins with NETWORKSETTINGS, while the key of its paired value begins with
		/// NETWORKTOPOLOGY. Each definition carries its own string, so the two prefixes are
		/// independent of each other.
		/// </summary>
		private const string HASMINGEOMETRICLENGTH_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.HASMINGEOMETRICLENGTH";
		private static readonly TaskPropertyDefinition m_HasMinGeometricLengthPropertyDefinition = new TaskPropertyDefinition( HASMINGEOMETRICLENGTH_PROPERTY, Resources.NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINGEOMETRICLENGTH_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINGEOMETRICLENGTH_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINGEOMETRICLENGTH";
		private static readonly TaskPropertyDefinition m_MinGeometricLengthPropertyDefinition = new TaskPropertyDefinition( MINGEOMETRICLENGTH_PROPERTY, Resources.NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINGEOMETRICLENGTH_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASMINDISTANCESUBSEQCOORD_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.HASMINDISTANCESUBSEQCOORD";
		private static readonly TaskPropertyDefinition m_HasMinDistanceSubseqCoordPropertyDefinition = new TaskPropertyDefinition( HASMINDISTANCESUBSEQCOORD_PROPERTY, Resources.NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINDISTANCESUBSEQCOORD_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINDISTANCESUBSEQCOORD";
		private static readonly TaskPropertyDefinition m_MinDistanceSubseqCoordPropertyDefinition = new TaskPropertyDefinition( MINDISTANCESUBSEQCOORD_PROPERTY, Resources.NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINDISTANCESUBSEQCOORD_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASMINDISTANCEBETWOBJECTS_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.HASMINDISTANCEBETWOBJECTS";
		private static readonly TaskPropertyDefinition m_HasMinDistanceBetwObjectsPropertyDefinition = new TaskPropertyDefinition( HASMINDISTANCEBETWOBJECTS_PROPERTY, Resources.NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASMINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string MINDISTANCEBETWOBJECTS_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MINDISTANCEBETWOBJECTS";
		private static readonly TaskPropertyDefinition m_MinDistanceBetwObjectsPropertyDefinition = new TaskPropertyDefinition( MINDISTANCEBETWOBJECTS_PROPERTY, Resources.NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MINDISTANCEBETWOBJECTS_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string HASBUFFERZONE_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.HASBUFFERZONE";
		private static readonly TaskPropertyDefinition m_HasBufferZonePropertyDefinition = new TaskPropertyDefinition( HASBUFFERZONE_PROPERTY, Resources.NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASBUFFERZONE_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string BUFFERZONE_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.BUFFERZONE";
		private static readonly TaskPropertyDefinition m_BufferZonePropertyDefinition = new TaskPropertyDefinition( BUFFERZONE_PROPERTY, Resources.NETWORKGEOMETRY_BUFFERZONE_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_BUFFERZONE_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// This Boolean has no Double partner, and unlike most flags here its property treats an
		/// unset value as false.
		/// </summary>
		private const string HASFULLGEOMETRYCHECK_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.HASFULLGEOMETRYCHECK";
		private static readonly TaskPropertyDefinition m_HasFullGeometryCheckPropertyDefinition = new TaskPropertyDefinition( HASFULLGEOMETRYCHECK_PROPERTY, Resources.NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASFULLGEOMETRYCHECK_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );

		/// <summary>
		/// These are two Double thresholds with no enabling flag, so their properties always return
		/// a number, either the stored one or the default.
		/// </summary>
		private const string DUPLGEOMETRYMEANDISTTHRES_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.DUPLGEOMETRYMEANDISTTHRES";
		private static readonly TaskPropertyDefinition m_DuplicatedGeometryMeanDistanceThreshold = new TaskPropertyDefinition( DUPLGEOMETRYMEANDISTTHRES_PROPERTY, Resources.NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_DUPLGEOMETRYMEANDISTTHRES_PROPERTY_DESCRIPTION, TaskPropertyType.Double );
		private const string DUPLGEOMETRYSTDDEVTHRES_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.DUPLGEOMETRYSTDDEVTHRES";
		private static readonly TaskPropertyDefinition m_DuplicatedGeometryStandardDeviationThreshold = new TaskPropertyDefinition( DUPLGEOMETRYSTDDEVTHRES_PROPERTY, Resources.NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_DUPLGEOMETRYSTDDEVTHRES_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		/// <summary>
		/// This is another Double without a flag; MaxSnapDistance falls back to 15.0.
		/// </summary>
		private const string MAXSNAPDISTANCE_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.MAXSNAPDISTANCE";
		private static readonly TaskPropertyDefinition m_MaxSnapDistance = new TaskPropertyDefinition( MAXSNAPDISTANCE_PROPERTY, Resources.NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_MAXSNAPDISTANCE_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY = "NETWORKTOPOLOGY.GEOMETRYSETTINGS.VALIDATEGEOMETRYAGAINSTAREAOFINTEREST";
		private static readonly TaskPropertyDefinition m_ValidateGeometryAgainstAreaOfInterestPropertyDefinition = new TaskPropertyDefinition( VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY, Resources.NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_VALIDATEGEOMETRYAGAINSTAREAOFINTEREST_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );

		/// <summary>
		/// Both keys of the duplicate-node pair start with NETWORKSETTINGS. The pair is registered
		/// near the end of SetupPropertyDefinitions, although its properties come first below.
		/// </summary>
		private const string HASDUPLICATENODETHRESHOLD_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.HASDUPLICATENODETHRESHOLD";
		private static readonly TaskPropertyDefinition m_HasDuplicateNodeThreshold = new TaskPropertyDefinition( HASDUPLICATENODETHRESHOLD_PROPERTY, Resources.NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_HASDUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean );
		private const string DUPLICATENODETHRESHOLD_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.DUPLICATENODETHRESHOLD";
		private static readonly TaskPropertyDefinition m_DuplicateNodeThreshold = new TaskPropertyDefinition( DUPLICATENODETHRESHOLD_PROPERTY, Resources.NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_CAPTION, Resources.NETWORKGEOMETRY_DUPLICATENODETHRESHOLD_PROPERTY_DESCRIPTION, TaskPropertyType.Double );

		private const string ROADTYPESOPTIONS_PROPERTY = "NETWORKSETTINGS.GEOMETRYSETTINGS.ROADTYPEOPTIONS";
		/// <summary>
		/// This is the only String definition, and the only one whose caption and description
		/// resources lack the NETWORKGEOMETRY prefix.
		/// </summary>
		private static readonly TaskPropertyDefinition m_RoadTypeOptions = new TaskPropertyDefinition( ROADTYPESOPTIONS_PROPERTY, Resources.ROADTYPESOPTIONS_CAPTION, Resources.ROADTYPESOPTIONS_DESCRIPTION, TaskPropertyType.String );
		#endregion PROPERTY_NAMES

		#region PROPERTIES
		/// <summary>
		/// This flag treats its unset state as enabled: the getter maps null and true to true, and
		/// only a stored false gives false.
		/// </summary>
		public bool HasDuplicateNodeThreshold
		{
			get
			{
				bool? hasDuplicateNodeThreshold = Serializer.GetBooleanProperty( m_HasDuplicateNodeThreshold );
				// The conditional operator binds more loosely than ||, so this reads as (value ==
				// null || value == true) ? true : false. For example, a missing entry gives null,
				// the left test succeeds, and the result is true.
				return hasDuplicateNodeThreshold == null || ( hasDuplicateNodeThreshold == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasDuplicateNodeThreshold, value );
			}
		}
		/// <summary>
		/// This threshold is read independently of HasDuplicateNodeThreshold. The getter returns a
		/// number even when the flag is false, so callers decide whether to use it.
		/// </summary>
		public double DuplicateNodeThreshold
		{
			get
			{
				double? minDistanceBetwObjects = Serializer.GetDoubleProperty( m_DuplicateNodeThreshold );
				// With null returned, ?? substitutes 4.0. A stored 0.0 is not null and comes back
				// as 0.0, so a zero is never replaced by the default.
				return (double)( minDistanceBetwObjects ?? 4.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_DuplicateNodeThreshold, value );
			}
		}
		/// <summary>
		/// This flag defaults to true when unset, using the same null-or-true test as the other
		/// enabled-by-default flags.
		/// </summary>
		public bool HasMaxVerticalDeltaBetwObjects
		{
			get
			{
				bool? hasMaxVertDeltaBetwObjects = Serializer.GetBooleanProperty( m_HasMaxVerticalDeltaBetwObjectsPropertyDefinition );
				return hasMaxVertDeltaBetwObjects == null || ( hasMaxVertDeltaBetwObjects == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMaxVerticalDeltaBetwObjectsPropertyDefinition, value );
			}
		}
		public double MaxVerticalDeltaBetwObjects
		{
			get
			{
				double? maxVerticalDeltaBetwObjects = Serializer.GetDoubleProperty( m_MaxVerticalDeltaBetwObjectsPropertyDefinition );
				// The default is 0.001 when unset. The cast is a no-op because ?? with a double
				// literal already yields a double.
				return (double)( maxVerticalDeltaBetwObjects ?? 0.001 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MaxVerticalDeltaBetwObjectsPropertyDefinition, value );
			}
		}
		/// <summary>
		/// This flag is enabled by default. Setting it to false stores false but leaves the stored
		/// SlopeLimit untouched, and the reverse also holds.
		/// </summary>
		public bool HasSlopeLimit
		{
			get
			{
				bool? hasSlopeLimit = Serializer.GetBooleanProperty( m_HasSlopeLimitPropertyDefinition );
				return hasSlopeLimit == null || ( hasSlopeLimit == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasSlopeLimitPropertyDefinition, value );
			}
		}
		public double SlopeLimit
		{
			get
			{
				double? slopeLimit = Serializer.GetDoubleProperty( m_SlopeLimitPropertyDefinition );
				// The default is 30.0. For example, a task with nothing stored reports
				// HasSlopeLimit as true together with SlopeLimit as 30.0.
				return (double)( slopeLimit ?? 30.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_SlopeLimitPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This reads the slope-variation definitions, not the slope-limit ones, despite sharing
		/// their caption text. An unset value counts as enabled.
		/// </summary>
		public bool HasSlopeVariation
		{
			get
			{
				bool? hasSlopeLimit = Serializer.GetBooleanProperty( m_HasSlopeLimitVariationPropertyDefinition );
				return hasSlopeLimit == null || ( hasSlopeLimit == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasSlopeLimitVariationPropertyDefinition, value );
			}
		}
		public double SlopeVariationLimit
		{
			get
			{
				double? slopeLimit = Serializer.GetDoubleProperty( m_SlopeLimitVariationPropertyDefinition );
				// The default is 30.0, the same number as SlopeLimit, but it is stored under a
				// separate key so that each value can change alone.
				return (double)( slopeLimit ?? 30.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_SlopeLimitVariationPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is enabled by default: both null and true give true.
		/// </summary>
		public bool HasMinAngleInXYplan
		{
			get
			{
				bool? hasMinAngleInXYplan = Serializer.GetBooleanProperty( m_HasMinAngleInXYplanPropertyDefinition );
				return hasMinAngleInXYplan == null || ( hasMinAngleInXYplan == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinAngleInXYplanPropertyDefinition, value );
			}
		}
		public double MinAngleInXYplan
		{
			get
			{
				double? minAngleInXYplan = Serializer.GetDoubleProperty( m_MinAngleInXYplanPropertyDefinition );
				// The default is 25.0 when unset.
				return (double)( minAngleInXYplan ?? 25.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinAngleInXYplanPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is backed by the HASMINANGLEVARIATIONINXYPLAN key and is enabled by default,
		/// like the other XY flag.
		/// </summary>
		public bool HasMaxAngleVariationInXYPlan
		{
			get
			{
				bool? hasMaxAngleVariationInXYPlan = Serializer.GetBooleanProperty( m_HasMaxAngleVariationInXYPlanPropertyDefinition );
				return hasMaxAngleVariationInXYPlan == null || ( hasMaxAngleVariationInXYPlan == true ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMaxAngleVariationInXYPlanPropertyDefinition, value );
			}
		}
		public double MaxAngleVariationInXYPlan
		{
			get
			{
				double? maxAngleVariationInXYPlan = Serializer.GetDoubleProperty( m_MaxAngleVariationInXYPlanPropertyDefinition );
				// The default is 25.0, matching MinAngleInXYplan, although the two values are
				// stored separately.
				return (double)( maxAngleVariationInXYPlan ?? 25.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MaxAngleVariationInXYPlanPropertyDefinition, value );
			}
		}

		/// <summary>
		/// Unlike the flags above, this one is disabled by default. The test is null-or-false, so
		/// only a stored true enables it.
		/// </summary>
		public bool HasMinAngleInZplan
		{
			get
			{
				bool? hasMinAngleInZplan = Serializer.GetBooleanProperty( m_HasMinAngleInZplanPropertyDefinition );
				// This reads as (value == null || value == false) ? false : true. A missing entry
				// gives false, and a stored true gives true.
				return hasMinAngleInZplan == null || ( hasMinAngleInZplan == false ) ? false : true;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinAngleInZplanPropertyDefinition, value );
			}
		}
		public double MinAngleInZplan
		{
			get
			{
				double? minAngleInZplan = Serializer.GetDoubleProperty( m_MinAngleInZplanPropertyDefinition );
				// The default is 25.0, and the value is returned even while HasMinAngleInZplan is
				// false.
				return (double)( minAngleInZplan ?? 25.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinAngleInZplanPropertyDefinition, value );
			}
		}
		/// <summary>
		/// This flag is disabled by default, using the same null-or-false test as
		/// HasMinAngleInZplan.
		/// </summary>
		public bool HasMaxAngleVariationInZPlan
		{
			get
			{
				bool? hasMaxAngleVariationInZPlan = Serializer.GetBooleanProperty( m_HasMaxAngleVariationInZPlanPropertyDefinition );
				return hasMaxAngleVariationInZPlan == null || ( hasMaxAngleVariationInZPlan == false ) ? false : true;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMaxAngleVariationInZPlanPropertyDefinition, value );
			}
		}
		public double MaxAngleVariationInZPlan
		{
			get
			{
				double? maxAngleVariationInZPlan = Serializer.GetDoubleProperty( m_MaxAngleVariationInZPlanPropertyDefinition );
				// The default is 25.0 when unset.
				return (double)( maxAngleVariationInZPlan ?? 25.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MaxAngleVariationInZPlanPropertyDefinition, value );
			}
		}
		/// <summary>
		/// This flag is also disabled by default. Here the outer parentheses group the same test
		/// explicitly, which gives the same result as the unparenthesised form.
		/// </summary>
		public bool HasMinAngleBetwGeometry
		{
			get
			{
				bool? hasMinAngleBetwGeometry = Serializer.GetBooleanProperty( m_HasMinAngleBetwGeometryPropertyDefinition );
				return ( hasMinAngleBetwGeometry == null || ( hasMinAngleBetwGeometry == false ) ) ? false : true;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinAngleBetwGeometryPropertyDefinition, value );
			}
		}
		public double MinAngleBetwGeometry
		{
			get
			{
				double? minAngleBetwGeometry = Serializer.GetDoubleProperty( m_MinAngleBetwGeometryPropertyDefinition );
				// The default is 10.0, which is lower than the 25.0 used by the XY and Z angle
				// settings.
				return (double)( minAngleBetwGeometry ?? 10.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinAngleBetwGeometryPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This is a stand-alone switch with no threshold, and an unset value counts as true.
		/// </summary>
		public bool AllCoordMustHaveZvalue
		{
			get
			{
				bool? coordMustHaveZvalue = Serializer.GetBooleanProperty( m_AllCoordMustHaveZvaluePropertyDefinition );
				return ( coordMustHaveZvalue == null || ( coordMustHaveZvalue == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_AllCoordMustHaveZvaluePropertyDefinition, value );
			}
		}

		/// <summary>
		/// An unset value counts as true. Without inner parentheses the expression still groups as
		/// (null || true) ? true : false, because || binds more tightly than ?:.
		/// </summary>
		public bool CheckEndNodes
		{
			get
			{
				bool? checkEndNodes = Serializer.GetBooleanProperty( m_CheckEndNodesPropertyDefinition );
				return checkEndNodes == null || checkEndNodes == true ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_CheckEndNodesPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is enabled by default. The getter and setter reach its
		/// NETWORKSETTINGS-prefixed key only through the field.
		/// </summary>
		public bool HasMinGeometricLength
		{
			get
			{
				bool? hasMinGeometricLength = Serializer.GetBooleanProperty( m_HasMinGeometricLengthPropertyDefinition );
				return ( hasMinGeometricLength == null || ( hasMinGeometricLength == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinGeometricLengthPropertyDefinition, value );
			}
		}
		public double MinGeometricLength
		{
			get
			{
				double? minGeometricLength = Serializer.GetDoubleProperty( m_MinGeometricLengthPropertyDefinition );
				// The default is 2.0 when unset, the same as BufferZone.
				return (double)( minGeometricLength ?? 2.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinGeometricLengthPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is enabled by default: both null and true give true.
		/// </summary>
		public bool HasMinDistanceSubseqCoord
		{
			get
			{
				bool? hasMinDistanceSubseqCoord = Serializer.GetBooleanProperty( m_HasMinDistanceSubseqCoordPropertyDefinition );
				return ( hasMinDistanceSubseqCoord == null || ( hasMinDistanceSubseqCoord == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinDistanceSubseqCoordPropertyDefinition, value );
			}
		}
		public double MinDistanceSubseqCoord
		{
			get
			{
				double? minDistanceSubseqCoord = Serializer.GetDoubleProperty( m_MinDistanceSubseqCoordPropertyDefinition );
				// The default is 0.5 when unset.
				return (double)( minDistanceSubseqCoord ?? 0.5 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinDistanceSubseqCoordPropertyDefinition, value );
			}
		}
		/// <summary>
		/// This flag is enabled by default: both null and true give true.
		/// </summary>
		public bool HasMinDistanceBetwObjects
		{
			get
			{
				bool? hasMinDistanceBetwObjects = Serializer.GetBooleanProperty( m_HasMinDistanceBetwObjectsPropertyDefinition );
				return ( hasMinDistanceBetwObjects == null || ( hasMinDistanceBetwObjects == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasMinDistanceBetwObjectsPropertyDefinition, value );
			}
		}
		public double MinDistanceBetwObjects
		{
			get
			{
				double? minDistanceBetwObjects = Serializer.GetDoubleProperty( m_MinDistanceBetwObjectsPropertyDefinition );
				// The default is 0.5, the same as MinDistanceSubseqCoord, although the two values
				// are stored separately.
				return (double)( minDistanceBetwObjects ?? 0.5 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MinDistanceBetwObjectsPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is enabled by default: both null and true give true.
		/// </summary>
		public bool HasBufferZone
		{
			get
			{
				bool? hasBufferZone = Serializer.GetBooleanProperty( m_HasBufferZonePropertyDefinition );
				return ( hasBufferZone == null || ( hasBufferZone == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasBufferZonePropertyDefinition, value );
			}
		}
		public double BufferZone
		{
			get
			{
				double? bufferZone = Serializer.GetDoubleProperty( m_BufferZonePropertyDefinition );
				// The default is 2.0 when unset.
				return (double)( bufferZone ?? 2.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_BufferZonePropertyDefinition, value );
			}
		}

		/// <summary>
		/// This flag is disabled by default: only a stored true returns true, and both null and
		/// false give false.
		/// </summary>
		public bool HasFullGeometryCheck
		{
			get
			{
				bool? hasFullGeometryCheck = Serializer.GetBooleanProperty( m_HasFullGeometryCheckPropertyDefinition );
				return hasFullGeometryCheck == null || hasFullGeometryCheck == false ? false : true;
			}
			set
			{
				Serializer.SetBooleanProperty( m_HasFullGeometryCheckPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This threshold has no enabling flag, and its default is 1.0 when unset.
		/// </summary>
		public double DuplicatedGeometryMeanDistanceThreshold
		{
			get
			{
				double? threshold = Serializer.GetDoubleProperty( m_DuplicatedGeometryMeanDistanceThreshold );
				return (double)( threshold ?? 1.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_DuplicatedGeometryMeanDistanceThreshold, value );
			}
		}
		/// <summary>
		/// The default is 0.5 when unset. The value is read independently of the mean-distance
		/// threshold.
		/// </summary>
		public double DuplicatedGeometryStandardDeviationThreshold
		{
			get
			{
				double? threshold = Serializer.GetDoubleProperty( m_DuplicatedGeometryStandardDeviationThreshold );
				return (double)( threshold ?? 0.5 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_DuplicatedGeometryStandardDeviationThreshold, value );
			}
		}

		/// <summary>
		/// The default is 15.0 when unset, and no flag gates this value.
		/// </summary>
		public double MaxSnapDistance
		{
			get
			{
				double? threshold = Serializer.GetDoubleProperty( m_MaxSnapDistance );
				return (double)( threshold ?? 15.0 );
			}
			set
			{
				Serializer.SetDoubleProperty( m_MaxSnapDistance, value );
			}
		}

		/// <summary>
		/// This flag is enabled by default: both null and true give true.
		/// </summary>
		public bool ValidateGeometryAgainstAreaOfInterest
		{
			get
			{
				bool? validateGeometryAgainstAreaOfInterest = Serializer.GetBooleanProperty( m_ValidateGeometryAgainstAreaOfInterestPropertyDefinition );
				return ( validateGeometryAgainstAreaOfInterest == null || ( validateGeometryAgainstAreaOfInterest == true ) ) ? true : false;
			}
			set
			{
				Serializer.SetBooleanProperty( m_ValidateGeometryAgainstAreaOfInterestPropertyDefinition, value );
			}
		}

		/// <summary>
		/// This property passes the serializer's string through unchanged in both directions.
		/// Unlike every other property here it has no fallback, so an unset value comes back as
		/// whatever GetStringProperty returns for it.
		/// </summary>
		public string RoadTypeOptions
		{
			get
			{
				return Serializer.GetStringProperty( m_RoadTypeOptions );
			}
			set
			{
				Serializer.SetStringProperty( m_RoadTypeOptions, value );
			}
		}
		#endregion
	}
}
