/*
 * Describes the GeoSuite task that duplicates soil interpretations, and gives typed access to its
 * settings. Its definition holds three properties: a borehole selection, an integer layer
 * classification and a Boolean flag for all classifications. SetupDefinition passes these
 * definitions, an icon and version 1.0 to the base constructor. The properties read and write
 * through the inherited accessors and map unset values to 0 or false.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Class for (de)serializing the <see cref="TaskTypeDefinition"/> <see cref="GeoSuiteTaskType.DuplicateSoilInterpretations"/>.
  /// </summary>
  public class DuplicateSoilInterpretationsTaskSerializer : GeoSuiteSerializerBase
  {
    /// <summary>
    /// Identifier passed first to the TaskTypeDefinition.
    /// </summary>
    public const string TAG = "GeoSuiteDuplicateSoilInterpretations";

    /// <summary>
    /// Same INPUTBOREHOLES identifier as the other GeoSuite serializers, but with its own
    /// DuplicateSoilInterpretations caption and description resources.
    /// </summary>
    protected static readonly TaskPropertyDefinition m_InputBoreHolesPropDef = new TaskPropertyDefinition("INPUTBOREHOLES", Properties.Resources.DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_CAPTION, Properties.Resources.DuplicateSoilInterpretations_INPUTBOREHOLES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    /// <summary>
    /// The identifier literal is LATERCLASSIFICATION and is used exactly as written, while the
    /// resource keys and the property say LAYER; only the literal matters for the definition.
    /// </summary>
    private static readonly TaskPropertyDefinition m_LayerClassificationCodePropDef = new TaskPropertyDefinition("LATERCLASSIFICATION", Properties.Resources.DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_CAPTION, Properties.Resources.DuplicateSoilInterpretations_LAYERCLASSIFICATION_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);
    /// <summary>
    /// Boolean companion to the classification code, read through LayerClassificationsAll.
    /// </summary>
    private static readonly TaskPropertyDefinition m_LayerClassificationAllCodePropDef = new TaskPropertyDefinition("LATERCLASSIFICATIONALL", Properties.Resources.DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_CAPTION, Properties.Resources.DuplicateSoilInterpretations_LAYERCLASSIFICATIONALL_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, true);

    #region Ctor and Definition
    /////////////////////////////////////////////////////////////////////////

    private static readonly Version m_CurrentVersion = new Version(1, 0);

    /////////////////////////////////////////////////////////////////////////

    public DuplicateSoilInterpretationsTaskSerializer()
        : base(SetupDefinition())
    {
    }

    /////////////////////////////////////////////////////////////////////////

    private static TaskTypeDefinition SetupDefinition()
    {
      // The definitions appear in this array order, and the static fields are initialized before
      // this runs from the constructor.
      return new TaskTypeDefinition(DuplicateSoilInterpretationsTaskSerializer.TAG,
                                    Properties.Resources.GeoSuiteDuplicateSoilInterpretationsTaskSerializer_NAME,
                                    Properties.Resources.GeoSuiteDuplicateSoilInterpretationsTaskSerializer_DESCRIPTION,
                                    ConfigurationResources.TaskType_DuplicateSoilInterpretations_16,
                                    new[]
                                          {
                                            m_InputBoreHolesPropDef,
                                            m_LayerClassificationCodePropDef,
                                            m_LayerClassificationAllCodePropDef,
                                          },
                                    null, false, m_CurrentVersion);
    }

    #endregion

    #region Property methods
    /////////////////////////////////////////////////////////////////////////

    public QuadriSelection InputBoreHoles
    {
      get { return GetSelection(m_InputBoreHolesPropDef); }
      set { SetSelection(m_InputBoreHolesPropDef, value); }
    }

    public int LayerClassification
    {
      // An unset classification returns 0, which cannot be told apart from a stored code of 0.
      get { return GetIntegerProperty(m_LayerClassificationCodePropDef) ?? 0; }
      set { SetIntegerProperty(m_LayerClassificationCodePropDef, value); }
    }

    public bool LayerClassificationsAll
    {
      // Unset maps to false, the same as a stored false.
      get { return GetBooleanProperty(m_LayerClassificationAllCodePropDef) ?? false; }
      set { SetBooleanProperty(m_LayerClassificationAllCodePropDef, value); }
    }
    #endregion
  }
}
