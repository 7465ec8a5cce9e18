using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Task serializer for ThreeDpresentation Tasks
  /// </summary>
  public class ThreeDpresenterTaskSerializer : TaskSerializerBase
  {
    #region constants
    /// <summary>
    /// Task tag for 3D presentationDesign
    /// </summary>
    public const string TAG = "3DpresenterDesign";
    /// <summary>
    /// Task name
    /// </summary>
    private const string NAME = "3D presentation";

    /// <summary>
    /// Task specific property name constant for CalculationBasis
    /// </summary>
    private const string CALCBASIS_PROPERTY = "CALCBASIS";
    /// <summary>
    /// Task description for 3D presentation task
    /// </summary>
    private const string DESCRIPTION = "Task of making a 3D presentation";
    /// <summary>
    /// Task specific property name constant for GenName/File
    /// </summary>
    private const string GEN_PROPERTY = "GEN";
    #endregion constants

    /// <summary>
    /// The calculation basis contained in this query.
    /// </summary>
    public QuadriFeatureQuery CalcBasis
    {
      // CalcBasis is stored under the selection-typed property keyed "CALCBASIS"; the getter and
      // setter go through the same definition, so a value set here reads back unchanged.
      get { return GetSelectionProperty(m_CalculationBasisPropertyDefinition); }
      set { SetSelectionProperty(m_CalculationBasisPropertyDefinition, value); }
    }

    /// <summary>
    /// Name of the GenFile overriding default settings in addition to individual setting
    /// overrides. 
    /// </summary>
    public string GenFile
    {
      // GenFile is stored as a plain string property keyed "GEN"; an unset value comes back as
      // whatever GetStringProperty returns for a missing entry.
      get { return GetStringProperty(m_GenPropertyDefinition); }
      set { SetStringProperty(m_GenPropertyDefinition, value); }
    }

    #region private members
    /// <summary>
    /// These definitions are assigned only in InitializeDefinition, so the accessors depend on that
    /// method having run before they are used.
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

      // The key strings "GEN" and "CALCBASIS" identify the values in stored tasks; renaming them
      // would stop existing saved values from being found.
      m_GenPropertyDefinition = new TaskPropertyDefinition(GEN_PROPERTY,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION,
                                                           global::Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION,
                                                           TaskPropertyType.String);
     
      // The calculation basis is declared as a Selection, which is why the accessors use the
      // selection getters and setters rather than the string ones.
      m_CalculationBasisPropertyDefinition = new TaskPropertyDefinition(CALCBASIS_PROPERTY,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_CAPTION,
                                                                        global::Cyvovo.Novapoint.Core.IO.Properties.Resources.CALCBASIS_PROPERTY_DESCRIPTION,
                                                                        TaskPropertyType.ResultQuery);
      // The tag, name and description identify the task type; the property array fixes the order
      // of the two properties, GEN first and CALCBASIS second.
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
