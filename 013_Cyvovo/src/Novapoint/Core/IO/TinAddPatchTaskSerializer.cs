/*
 * Describes the TinAddPatch task as a task type with three properties: a TIN selection, a point
 * selection and a length offset. It also gives typed access to their stored values.
 * InitializeDefinition builds the three property definitions, keeps them in fields and hands them
 * to a new TaskTypeDefinition under TAG. The public properties then read and write task values
 * through the base class accessors, keyed by those same definition objects. So the accessors
 * depend on InitializeDefinition having run first, because the definition fields stay null until
 * then.
 */
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Core.IO
{

  /// <summary>
  /// Task Serializer for the TinAddPatch task
  /// </summary>
  public class TinAddPatchTaskSerializer : TaskSerializerBase
  {
    /// <summary>
    /// TinAddPatch task constant
    /// </summary>
    public const string TAG = "TinAddPatch";

    #region private members
    /// <summary>
    /// These are instance fields read from the resources. Field initializers run before any base
    /// constructor, so NAME and DESCRIPTION are already set whenever InitializeDefinition runs.
    /// </summary>
    private readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TinAddPatchTaskSerializer_NAME;
    private readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TinAddPatchTaskSerializer_DESCRIPTION;

    /// <summary>
    /// These key strings are passed as the first argument of each property definition built in
    /// InitializeDefinition.
    /// </summary>
    private const string TIN_FEATURE_PROPERTY = "TIN_FEATURE_PROPERTY";
    private const string POINT_FEATURE_PROPERTY = "POINT_FEATURE_PROPERTY";
    private const string OFFSET_PROPERTY = "OFFSET_PROPERTY";

    /// <summary>
    /// These are assigned only in InitializeDefinition and are used as lookup keys by the public
    /// properties. Each call to InitializeDefinition replaces them with new definition objects.
    /// </summary>
    private TaskPropertyDefinition m_tinFeaturePropertyDefinition;
    private TaskPropertyDefinition m_pointFeaturePropertyDefinition;
    private TaskPropertyDefinition m_offsetPropertyDefinition;
    #endregion private members

    #region protected/internal methods
    /// <summary>
    /// Initalizes task definition
    /// </summary>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      m_tinFeaturePropertyDefinition = new TaskPropertyDefinition(TIN_FEATURE_PROPERTY, 
                                                                  global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TIN_FEATURE_PROPERTY_CAPTION,
                                                                  global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TIN_FEATURE_PROPERTY_DESCRIPTION,
                                                                  TaskPropertyType.NormalInputQuery);

      m_pointFeaturePropertyDefinition = new TaskPropertyDefinition(POINT_FEATURE_PROPERTY,
                                                                  global::Cyvovo.Novapoint.Core.IO.Properties.Resources.POINT_FEATURE_PROPERTY_CAPTION,
                                                                  global::Cyvovo.Novapoint.Core.IO.Properties.Resources.POINT_FEATURE_PROPERTY_DESCRIPTION,
                                                                  TaskPropertyType.NormalInputQuery);
      
      // Unlike the two selection inputs, the offset is declared with MeasurementType.Length plus
      // two flags instead of a TaskPropertyType.
      m_offsetPropertyDefinition = new TaskPropertyDefinition(OFFSET_PROPERTY,
                                                              global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OFFSET_PROPERTY_CAPTION,
                                                              global::Cyvovo.Novapoint.Core.IO.Properties.Resources.OFFSET_PROPERTY_DESCRIPTION,
                                                              MeasurementType.Length, true, true);
     
      // The order of this array is the order in which the properties are given to the task type.
      return new TaskTypeDefinition(TAG, NAME,
                                             DESCRIPTION, new[] {
                                              m_tinFeaturePropertyDefinition, 
                                              m_pointFeaturePropertyDefinition, 
                                              m_offsetPropertyDefinition
                                            });
    }
    #endregion
    
    #region public members
    
    /// <summary>
    /// The tin surface (QuadriSelection) that will be refined.
    /// </summary>
    public QuadriSelection TinFeature
    {
      get { return GetSelection(m_tinFeaturePropertyDefinition); }
      set { SetSelection(m_tinFeaturePropertyDefinition, value); }
    }

    /// <summary>
    /// The point features (QuadriSelection) used to refine the tin.
    /// </summary>
    public QuadriSelection PointFeatures
    {
      get { return GetSelection(m_pointFeaturePropertyDefinition); }
      set { SetSelection(m_pointFeaturePropertyDefinition, value); }
    }

    /// <summary>
    /// The offset used when refining the tin
    /// </summary>
    public double Offset
    {
      get
      {
        double? offset = GetDoubleProperty(m_offsetPropertyDefinition);
        // An unset offset reads as 10, so a fresh task reports Offset as 10 until a value is
        // stored; after setting Offset to 2.5, the getter returns 2.5.
        return offset.HasValue ? offset.Value : 10;
      }
      // The setter always stores a value, so after any assignment the getter no longer falls back
      // to 10.
      set { SetDoubleProperty(m_offsetPropertyDefinition, value); }
    }
    #endregion
  }
}
