/*
 * Describes the GeoSuite task that checks a rock model against boreholes, and gives typed access
 * to its settings. Three static definitions, for a rock surface selection, a borehole selection
 * and a length tolerance, go into the TaskTypeDefinition that SetupDefinition builds for the base
 * constructor, together with an icon and version 1.0. The properties read and write values through
 * the inherited accessors, keyed by those definitions.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Class for (de)serializing the <see cref="TaskTypeDefinition"/> <see cref="GeoSuiteTaskType.CheckRockModel"/>.
  /// </summary>
  public class CheckRockModelTaskSerializer : GeoSuiteSerializerBase
  {
    /// <summary>
    /// Identifier passed first to the TaskTypeDefinition.
    /// </summary>
    public const string TAG = "GeoSuiteCheckRockModel";

    protected static readonly TaskPropertyDefinition m_InputRockSurfacePropDef = new TaskPropertyDefinition("INPUTROCKSURFACE", Properties.Resources.CheckRockModel_INPUTROCKSURFACE_PROPERTY_CAPTION, Properties.Resources.CheckRockModel_INPUTROCKSURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    protected static readonly TaskPropertyDefinition m_InputBoreHolesPropDef = new TaskPropertyDefinition("INPUTBOREHOLES", Properties.Resources.CheckRockModel_INPUTBOREHOLES_PROPERTY_CAPTION, Properties.Resources.CheckRockModel_INPUTBOREHOLES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    /// <summary>
    /// Built with a length MeasurementType instead of a TaskPropertyType, which is why Tolerance is
    /// exposed as a double.
    /// </summary>
    private static readonly TaskPropertyDefinition m_TolerancePropDef = new TaskPropertyDefinition("Tolerance", Properties.Resources.CheckRockModel_Tolerance_PROPERTY_CAPTION, Properties.Resources.CheckRockModel_Tolerance_PROPERTY_DESCRIPTION, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

    #region Ctor and Definition
    /////////////////////////////////////////////////////////////////////////

    private static readonly Version m_CurrentVersion = new Version(1, 0);

    /////////////////////////////////////////////////////////////////////////

    public CheckRockModelTaskSerializer()
        : base(SetupDefinition())
    {
    }

    /////////////////////////////////////////////////////////////////////////

    private static TaskTypeDefinition SetupDefinition()
    {
      // Called from the constructor, by which time every static field, including m_CurrentVersion,
      // has been initialized.
      return new TaskTypeDefinition(CheckRockModelTaskSerializer.TAG,
                                    Properties.Resources.GeoSuiteCheckRockModelTaskSerializer_NAME,
                                    Properties.Resources.GeoSuiteCheckRockModelTaskSerializer_DESCRIPTION,
                                    ConfigurationResources.TaskType_CheckRockModel_16,
                                    new[]
                                          {
                                            m_InputRockSurfacePropDef,
                                            m_InputBoreHolesPropDef,
                                            m_TolerancePropDef,
                                          },
                                    null, false, m_CurrentVersion);
    }

    #endregion

    #region Property methods
    /////////////////////////////////////////////////////////////////////////

    public QuadriSelection InputRockSurface
    {
      get { return GetSelection(m_InputRockSurfacePropDef); }
      set { SetSelection(m_InputRockSurfacePropDef, value); }
    }
 
    public QuadriSelection InputBoreHoles
    {
      get { return GetSelection(m_InputBoreHolesPropDef); }
      set { SetSelection(m_InputBoreHolesPropDef, value); }
    }
 
    public double Tolerance
    {
      // When the tolerance is unset the getter yields null, and this returns 0.0.
      get { return GetDoubleProperty(m_TolerancePropDef) ?? 0.0; }
      set { SetDoubleProperty(m_TolerancePropDef, value); }
    }
    #endregion
  }
}
