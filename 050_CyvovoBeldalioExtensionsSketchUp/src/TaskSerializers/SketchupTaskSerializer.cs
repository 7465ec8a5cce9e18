/*
 * Declares the SketchUp task type: two selections, a phase string, a boolean flag and a
 * file-version string, plus an optional Texture child rule. InitializeDefinition builds each
 * definition into a field, and the typed properties read and write task values through those
 * fields with the base class helpers. Missing values get defaults when read: the phase falls back
 * to the Ignore phase description, the flag to false, and the file version to one read from a
 * SketchUpTool.txt config file. Setting the file version also rewrites that file.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImportExport;
using Cyvovo.Core.IO;

namespace Cyvovo.Beldalio.Extensions.SketchUp.TaskSerializers
{
  public class SketchUpTaskSerializer : TaskSerializerBase, IPhase
  {
    #region Static members
    public const string TAG = "SketchUp";
    /// <summary>
    /// Each string value here is the key a property definition is created with. The values, not the
    /// constant names, identify the properties.
    /// </summary>
    private const string SKETCHUPREFERENCEPOINT_PROPERTY = "SKETCHUPEFERENCEPOINT";
    private const string SKETCHUPMODFIABLEDATA_PROPERTY = "SKETCHUPEMODIFIABLEDATA";
    private const string PHASE = "PHASE";
    private const string ALLSURFACESPATCHESWITHTIN = "ALLSURFACEPATCHESWITHTIN";
    private const string SKETCHUPFILEVERSION = "SKETCHUPFILEVERSION";
    private TaskPropertyDefinition m_SketchUpReferencePointProperty;
    private TaskPropertyDefinition m_SketchUpModifiableDataProperty;
    private TaskPropertyDefinition m_PhasePropDef;
    private TaskPropertyDefinition m_AllSurfacePatchesWithTinPropDef;
    private TaskPropertyDefinition m_SketchUpFileVersion;
    #endregion

    #region TaskSerializerBase overrides
    protected override TaskTypeDefinition InitializeDefinition()
    {
      m_SketchUpReferencePointProperty = new TaskPropertyDefinition(SKETCHUPREFERENCEPOINT_PROPERTY, 
                                                                    Properties.Resources.SketchUpReferencePointPropertyCaption, 
                                                                    Properties.Resources.SketchUpReferencePointPropertyDescription, 
                                                                    TaskPropertyType.QuadriSelection);

      m_SketchUpModifiableDataProperty = new TaskPropertyDefinition(SKETCHUPMODFIABLEDATA_PROPERTY,
                                                                    Properties.Resources.SketchUpModifiableDataPropertyCaption,
                                                                    Properties.Resources.SketchUpModifiableDataPropertyDescription,
                                                                    TaskPropertyType.QuadriSelection);

      m_PhasePropDef = new TaskPropertyDefinition(PHASE,
                                                  Properties.Resources.PHASE_PROPERTY_CAPTION,
                                                  Properties.Resources.PHASE_PROPERTY_DESCRIPTION,
                                                  TaskPropertyType.String,
                                                  true);

      m_AllSurfacePatchesWithTinPropDef = new TaskPropertyDefinition(ALLSURFACESPATCHESWITHTIN,
                                                                     Properties.Resources.SketchUpAllSurfacePatchesWithTinPropertyCaption,
                                                                     Properties.Resources.SketchUpAllSurfacePatchesWithTinPropertyDescription,
                                                                     TaskPropertyType.Boolean);

      m_SketchUpFileVersion = new TaskPropertyDefinition(SKETCHUPFILEVERSION,
                                                         Properties.Resources.SketchupFileVersionPropertyCaption,
                                                         Properties.Resources.SketchupFileVersionPropertyDescription,
                                                         TaskPropertyType.String);

      // Registers the definitions in this array order and allows an optional child of the Texture
      // type. It also passes a true flag and version 1.10 to the task type definition.
      return new TaskTypeDefinition(TAG,
                                    Properties.Resources.SketchUpTaskTypeName,
                                    Properties.Resources.SketchUpTaskTypeDescription,
                                    Properties.Resources.SketchUp_Icon_16,
                                    new TaskPropertyDefinition[] { m_SketchUpReferencePointProperty, m_PhasePropDef, m_SketchUpModifiableDataProperty, m_AllSurfacePatchesWithTinPropDef, m_SketchUpFileVersion },
                                    new ChildPermissionRule[] { new ChildPermissionRule("Texture", ChildPermission.Optional) },
                                    true,
                                    new System.Version(1, 10));
    }
    #endregion

    #region Getters and Setters

    public string Phase
    {
      get
      {
        var phaseName = GetStringProperty(m_PhasePropDef);
        // When no phase string is stored (null), the getter returns the description text of
        // QuadriPhaseAttributeEnumType.Ignore instead. An empty stored string is returned
        // unchanged.
        return phaseName ?? EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Ignore);
      }

      set
      {
        SetStringProperty(m_PhasePropDef, value);
      }
    }

    public bool AllSurfacePatchesWithTin
    {
      get
      {
        var result = GetBooleanProperty(m_AllSurfacePatchesWithTinPropDef);
        // A null stored boolean reads as false, so false and unset cannot be told apart through
        // this property.
        return result.HasValue && result.Value;
      }
      set
      {
        SetBooleanProperty(m_AllSurfacePatchesWithTinPropDef, value);
      }
    }

    public Version FileVersion
    {
      get
      {
        var version = GetStringProperty(m_SketchUpFileVersion);
        // With no version string stored on the task, the version is read from the SketchUpTool.txt
        // config file, which the setter writes. Otherwise the stored text is parsed through
        // SKPVersion.
        if (version == null)
          return SKPVersion.ReadFromFile(SKPVersion.MakeConfigFilePath("SketchUpTool.txt"));

        return new SKPVersion(version).FileVersion;
      }

      set
      {
        // The config file is written first and its path is built the same way for every task.
        // Setting the version on one task therefore also changes the value read by any task whose
        // own version string is null.
        SKPVersion.WriteToFile(SKPVersion.MakeConfigFilePath("SketchUpTool.txt"), value);
        // The value is stored as its description text from EnumTypeHelper, which the getter turns
        // back into a version through SKPVersion.
        SetStringProperty(m_SketchUpFileVersion, (EnumTypeHelper<Version>.GetDescription(value)));
      }
    }

    public QuadriSelection SketchUpReferencePoint
    {
      get
      {
        return GetSelection(m_SketchUpReferencePointProperty);
      }
      set
      {
        SetSelection(m_SketchUpReferencePointProperty, value);
      }
    }

    public QuadriSelection SketchUpModifiableData
    {
      get
      {
        return GetSelection(m_SketchUpModifiableDataProperty);
      }
      set
      {
        SetSelection(m_SketchUpModifiableDataProperty, value);
      }
    }

    #endregion
  }
}
