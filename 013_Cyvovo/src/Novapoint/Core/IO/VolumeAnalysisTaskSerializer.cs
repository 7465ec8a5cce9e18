namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task serializer for VolumeAnalysis Tasks
  /// </summary>
  public class VolumeAnalysisTaskSerializer : TaskSerializerBase
  {
    #region constants
    /// <summary>
    /// Task tag for VolumeAnalysisDesign
    /// </summary>
    public const string TAG = "VolumeAnalysisDesign";
    /// <summary>
    /// Name and description come from resources, while the property keys stay fixed constants.
    /// </summary>
    private static readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.VolumeAnalysisTaskSerializer_NAME;

    /// <summary>
    /// Task specific property name constant for CalculationBasis
    /// </summary>
    private const string CALCBASIS_PROPERTY = "CALCBASIS";
    private static readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.VolumeAnalysisTaskSerializer_DESCRIPTION;
    /// <summary>
    /// Task specific property name constant for GenName/File
    /// </summary>
    private const string GEN_PROPERTY = "GEN";
    #endregion constants

    /// <summary>
    /// A volume analysis will be performed on the TIN surface contained in this query.
    /// </summary>
    public QuadriFeatureQuery CalcBasis
    {
      // CalcBasis uses the selection-typed "CALCBASIS" property.
      get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
      set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
    }

    /// <summary>
    /// Name of the GenFile overriding default settings in addition to individual setting
    /// overrides. 
    /// </summary>
    public string GenFile
    {
      get { return GetStringProperty(m_GenPropertyDefinition); }
      set { SetStringProperty(m_GenPropertyDefinition, value); }
    }

    #region private members
    /// <summary>
    /// These are set only in InitializeDefinition, which must run before the accessors are used.
    /// </summary>
    private TaskPropertyDefinition m_CalculationBasisPropertyDefinition;
    private TaskPropertyDefinition m_GenPropertyDefinition;
    #endregion private members

    #region protected/internal methods

    /// <summary>
    /// Initalizes task definition
    /// </summary>
    protected override TaskTypeDefinition InitializeDefinition()
    {

      // The keys match those used by the watershed and 3D presentation tasks, but each task type
      // keeps its own definition instances.
      m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION,
                                                           TaskPropertyType.String);
     
      m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
                                                                        TaskPropertyType.ResultQuery);
      // Properties are ordered GEN first, then CALCBASIS.
      return new TaskTypeDefinition(TAG, NAME,
                                    DESCRIPTION,
                                    new[] { 
                                            m_GenPropertyDefinition, 
                                            m_CalculationBasisPropertyDefinition,
                                          });

    }
    #endregion protected/internal methods
  }
}
