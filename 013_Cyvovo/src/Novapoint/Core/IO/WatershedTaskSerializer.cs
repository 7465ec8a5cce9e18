namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task serializer for Watershed Tasks
  /// </summary>
  public class WatershedTaskSerializer : TaskSerializerBase
  {
    #region constants
    /// <summary>
    /// Task tag for WatershedDesign
    /// </summary>
    public const string TAG = "WatershedDesign";
    /// <summary>
    /// Name and description are resource based and static, so they are read once for the type.
    /// </summary>
    private static readonly string NAME = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedTaskSerializer_NAME;

    /// <summary>
    /// Task specific property name constant for CalculationBasis
    /// </summary>
    private const string CALCBASIS_PROPERTY = "CALCBASIS";
    private static readonly string DESCRIPTION = global::Cyvovo.Novapoint.Core.IO.Properties.Resources.WatershedTaskSerializer_DESCRIPTION;
    /// <summary>
    /// Task specific property name constant for GenName/File
    /// </summary>
    private const string GEN_PROPERTY = "GEN";
    #endregion constants

    #region private members
    /// <summary>
    /// These are set only in InitializeDefinition, which must run before any accessor is used.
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

      // GEN is a string property and CALCBASIS a selection property.
      m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION,
                                                           TaskPropertyType.String);
     
      m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
                                                                        TaskPropertyType.NormalInputQuery);
      // Properties are ordered GEN first, then CALCBASIS.
      return new TaskTypeDefinition(TAG, NAME,
                                    DESCRIPTION,
                                    new[] { 
                                            m_GenPropertyDefinition, 
                                            m_CalculationBasisPropertyDefinition,
                                          });

    }
    #endregion protected/internal methods
    
    #region public members
    
    /// <summary>
    /// The calculation basis contained in this query.
    /// </summary>
    [System.Obsolete("Use CalcBasisSelection instead")]
    public QuadriFeatureQuery CalcBasis
    {
      // This shares its storage with CalcBasisSelection, so setting either replaces the other.
      get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
      set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
    }
    
    /// <summary>
    /// The calculation basis contained in this selection.
    /// </summary>
    public QuadriSelection CalcBasisSelection
    {
      // This is the preferred selection view of the calculation basis.
      get { return GetSelection(m_CalculationBasisPropertyDefinition); }
      set { SetSelection(m_CalculationBasisPropertyDefinition, value); }
    }

    /// <summary>
    /// Name of the GenFile overriding default settings in addition to individual setting
    /// overrides. 
    /// </summary>
    public string GenFile
    {
      // GenFile is stored as a string under "GEN".
      get { return GetStringProperty(m_GenPropertyDefinition); }
      set { SetStringProperty(m_GenPropertyDefinition, value); }
    }
    #endregion public members
  }
}
