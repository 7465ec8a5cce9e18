/*
 * Describes the task type identified by TAG, which has seven properties: a ground surface query,
 * two integers (output feature type id and method) and four doubles (thickness, strike, depth,
 * dip). InitializeDefinition creates all seven definitions, stores them in fields and passes them
 * to a new TaskTypeDefinition. The public properties then read and write task values through the
 * base class accessors, keyed by those fields. Every numeric getter maps an unset value to 0, so
 * callers cannot tell an explicit 0 from a missing value.
 */
namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task serializer for the Weakness Zone tool
  /// </summary>
  public class WeaknessZoneTaskSerializer : TaskSerializerBase
  {
    #region constants
    /// <summary>
    /// Task tag for WeaknessZoneTool
    /// </summary>
    public const string TAG = "WeaknessZoneTool";

    /// <summary>
    /// Task specific property name constant for Depth
    /// </summary>
    private const string DEPTH_PROPERTY = "DEPTH";

    /// <summary>
    /// Task specific property name constant for Dip
    /// </summary>
    private const string DIP_PROPERTY = "DIP";

    /// <summary>
    /// Task specific property name constant for GroundSurface
    /// </summary>
    private const string GROUNDSURFACE_PROPERTY = "CALCBASIS";

    /// <summary>
    /// Task specific property name constant for Method
    /// </summary>
    private const string METHOD_PROPERTY = "WeaknessZoneMethod";

    /// <summary>
    /// Task specific property name constant for  OutputFeatureTypeId
    /// </summary>
    private const string OUTPUT_FEATURETYPE_ID_PROPERTY = "OUTPUT_FEATURETYPE_ID";

    /// <summary>
    /// Task specific property name constant for Strike
    /// </summary>
    private const string STRIKE_PROPERTY = "STRIKE";

    /// <summary>
    /// Task specific property name constant for Thickness
    /// </summary>
    private const string THICKNESS_PROPERTY = "THICKNESS";

    /// <summary>
    /// Task name
    /// </summary>
    private static readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.WeaknessZoneTaskSerializer_NAME;

    /// <summary>
    /// Task description for WeaknessZoneTool task
    /// </summary>
    private static readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.WeaknessZoneTaskSerializer_DESCRIPTION;
    #endregion constants

    #region private members
    /// <summary>
    /// All seven are null until InitializeDefinition runs. The public properties pass them straight
    /// to the base accessors, so they rely on that call having happened first.
    /// </summary>
    private TaskPropertyDefinition m_DepthDefinition;
    private TaskPropertyDefinition m_DipDefinition;
    private TaskPropertyDefinition m_GroundSurfacePropertyDefinition;
    private TaskPropertyDefinition m_MethodPropertyDefinition;
    private TaskPropertyDefinition m_OutputFeatureTypeIdPropertyDefinition;
    private TaskPropertyDefinition m_StrikeDefinition;
    private TaskPropertyDefinition m_ThicknessDefinition;
    #endregion private members

    #region protected/internal methods

    /// <summary>
    /// Initalizes task definition
    /// </summary>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      // The ground surface is stored under the key CALCBASIS, the same key string the other task
      // serializers use for their calculation basis. Its caption and description, however, come
      // from ground surface resources.
      m_GroundSurfacePropertyDefinition = new TaskPropertyDefinition(
        GROUNDSURFACE_PROPERTY,
        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GROUNDSURFACE_PROPERTY_CAPTION,
        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GROUNDSURFACE_WEAKNESSZONE_PROPERTY_DESCRIPTION,
       TaskPropertyType.NormalInputQuery);

      // This definition is integer-typed and is read back through GetIntegerProperty by
      // OutputFeatureTypeId.
      m_OutputFeatureTypeIdPropertyDefinition = new TaskPropertyDefinition(
        OUTPUT_FEATURETYPE_ID_PROPERTY,
        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_CAPTION,
        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OUTPUT_FEATURETYPE_ID_PROPERTY_DESCRIPTION,
        TaskPropertyType.Integer);

      // The method is stored as a plain integer; this file assigns no meaning to its values and
      // accepts any int.
      m_MethodPropertyDefinition = new TaskPropertyDefinition(METHOD_PROPERTY,
                                                              global::Cyvovo.Novapoint.Core.IO.Properties.Resources.METHOD_PROPERTY_CAPTION,
                                                              global::Cyvovo.Novapoint.Core.IO.Properties.Resources.METHOD_PROPERTY_DESCRIPTION,
                                                              TaskPropertyType.Integer);

      // Thickness, strike, depth and dip are all Double properties, read through
      // GetDoubleProperty.
      m_ThicknessDefinition = new TaskPropertyDefinition(THICKNESS_PROPERTY,
                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.THICKNESS_PROPERTY_CAPTION,
                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.THICKNESS_PROPERTY_DESCRIPTION,
                                                        TaskPropertyType.Double);
      m_StrikeDefinition = new TaskPropertyDefinition(STRIKE_PROPERTY,
                                                      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.STRIKE_PROPERTY_CAPTION,
                                                      global::Cyvovo.Novapoint.Core.IO.Properties.Resources.STRIKE_PROPERTY_DESCRIPTION,
                                                      TaskPropertyType.Double);
      m_DepthDefinition = new TaskPropertyDefinition(DEPTH_PROPERTY,
                                                     global::Cyvovo.Novapoint.Core.IO.Properties.Resources.DEPTH_PROPERTY_CAPTION,
                                                     global::Cyvovo.Novapoint.Core.IO.Properties.Resources.DEPTH_PROPERTY_DESCRIPTION,
                                                     TaskPropertyType.Double);
      m_DipDefinition = new TaskPropertyDefinition(DIP_PROPERTY,
                                                   global::Cyvovo.Novapoint.Core.IO.Properties.Resources.DIP_PROPERTY_CAPTION,
                                                   global::Cyvovo.Novapoint.Core.IO.Properties.Resources.DIP_PROPERTY_DESCRIPTION,
                                                   TaskPropertyType.Double);

      // Every call builds new definition objects and overwrites the fields above, so the
      // properties use the set from the latest call.
      return new TaskTypeDefinition(TAG, NAME,
                                    DESCRIPTION,
                                    new[] { 
                                            m_GroundSurfacePropertyDefinition,
                                            m_OutputFeatureTypeIdPropertyDefinition,
                                            m_MethodPropertyDefinition,
                                            m_ThicknessDefinition,
                                            m_StrikeDefinition,
                                            m_DepthDefinition,
                                            m_DipDefinition
                                          });
    }

    #endregion protected/internal methods
    
    #region public properties
    /// <summary>
    /// Set/Get WeaknessZone Depth object!
    /// </summary>
   
    public double Depth
    {
      get
      {
        double? f = GetDoubleProperty(m_DepthDefinition);
        // An unset depth reads as 0.0; after setting Depth to 12.5, the getter returns 12.5.
        return f.HasValue ? f.Value : 0.0;
      }
      // The setter always stores a value, so the default applies only to tasks where nothing has
      // been written.
      set { SetDoubleProperty(m_DepthDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone Dip object!
    /// </summary>
    public double Dip
    {
      get
      {
        double? f = GetDoubleProperty(m_DipDefinition);
        // An unset dip reads as 0, the same value an explicit zero dip gives.
        return f.HasValue ? f.Value : 0;
      }
      set { SetDoubleProperty(m_DipDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone GroundSurface object!
    /// </summary>
    public QuadriSelection GroundSurfaceSelection
    {
      // Unlike the numeric properties, no default is applied here; the result is whatever
      // GetSelection returns for the ground surface definition.
      get { return GetSelection(m_GroundSurfacePropertyDefinition); }
      set { SetSelection(m_GroundSurfacePropertyDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone Method object!
    /// </summary>
    public int Method
    {
      get
      {
        int? f = GetIntegerProperty(m_MethodPropertyDefinition);
        // An unset method reads as 0, so code that treats 0 as a specific method will also pick
        // that method for tasks with no stored value.
        return f.HasValue ? f.Value : 0;
      } set { SetIntegerProperty(m_MethodPropertyDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone OutputFeatureTypeId object!
    /// </summary>
    public int OutputFeatureTypeId
    {
      get
      {
        int? f = GetIntegerProperty(m_OutputFeatureTypeIdPropertyDefinition);
        // An unset id reads as 0; for example, a task that never had OutputFeatureTypeId assigned
        // reports 0 here.
        return f.HasValue ? f.Value : 0;
      }
      set { SetIntegerProperty(m_OutputFeatureTypeIdPropertyDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone Strike object!
    /// </summary>
    public double Strike
    {
      get
      {
        double? f = GetDoubleProperty(m_StrikeDefinition);
        // An unset strike reads as 0, so a stored 0 and a missing strike give the same result.
        return f.HasValue ? f.Value : 0;
      }
      set { SetDoubleProperty(m_StrikeDefinition, value); }
    }

    /// <summary>
    /// Set/Get WeaknessZone Thickness object!
    /// </summary>
    public double Thickness
    {
      get
      {
        double? f = GetDoubleProperty(m_ThicknessDefinition);
        // An unset thickness reads as 0, as with the other double properties.
        return f.HasValue ? f.Value : 0;
      }
      set { SetDoubleProperty(m_ThicknessDefinition, value); }
    }

    #endregion public properties
  }
}
