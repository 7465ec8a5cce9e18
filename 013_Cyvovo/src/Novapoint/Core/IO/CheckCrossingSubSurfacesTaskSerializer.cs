/*
 * Describes the GeoSuite task that checks crossing sub-surfaces, and gives typed access to its
 * settings. The task takes an upper and a lower sub-surface selection, a borehole selection and a
 * length tolerance. SetupDefinition packs these four definitions, an icon and version 1.0 into the
 * TaskTypeDefinition given to the base constructor. The properties then read and write values
 * through the inherited accessors, keyed by those definitions.
 */
using System;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
  /// <summary>
  /// Class for (de)serializing the <see cref="TaskTypeDefinition"/> <see cref="GeoSuiteTaskType.CheckCrossingSubSurfaces"/>.
  /// </summary>
  public class CheckCrossingSubSurfacesTaskSerializer : GeoSuiteSerializerBase
  {
    /// <summary>
    /// Identifier passed first to the TaskTypeDefinition.
    /// </summary>
    public const string TAG = "GeoSuiteCheckCrossingSubSurfaces";

    protected static readonly TaskPropertyDefinition m_UpperSubSurfacePropDef = new TaskPropertyDefinition("UPPERSUBSURFACE", Properties.Resources.CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_CAPTION, Properties.Resources.CheckCrossingSubSurfaces_UPPERSUBSURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    protected static readonly TaskPropertyDefinition m_LowerSubSurfacePropDef = new TaskPropertyDefinition("LOWERSUBSURFACE", Properties.Resources.CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_CAPTION, Properties.Resources.CheckCrossingSubSurfaces_LOWERSUBSURFACE_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    /// <summary>
    /// Uses the same INPUTBOREHOLES identifier and the same CheckRockModel caption and description
    /// resources as the borehole definition in CheckRockModelTaskSerializer.
    /// </summary>
    protected static readonly TaskPropertyDefinition m_InputBoreHolesPropDef = new TaskPropertyDefinition("INPUTBOREHOLES", Properties.Resources.CheckRockModel_INPUTBOREHOLES_PROPERTY_CAPTION, Properties.Resources.CheckRockModel_INPUTBOREHOLES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);
    /// <summary>
    /// Declared with a length MeasurementType rather than a TaskPropertyType, so its value is a
    /// length and is read back as a double.
    /// </summary>
    private static readonly TaskPropertyDefinition m_TolerancePropDef = new TaskPropertyDefinition("Tolerance", Properties.Resources.CheckRockModel_Tolerance_PROPERTY_CAPTION, Properties.Resources.CheckRockModel_Tolerance_PROPERTY_DESCRIPTION, Cyvovo.Core.UnitTransformationWrapper.MeasurementType.Length, true, true);

    #region Ctor and Definition
    /////////////////////////////////////////////////////////////////////////

    private static readonly Version m_CurrentVersion = new Version(1, 0);

    /////////////////////////////////////////////////////////////////////////

    public CheckCrossingSubSurfacesTaskSerializer()
        : base(SetupDefinition())
    {
    }

    /////////////////////////////////////////////////////////////////////////

    private static TaskTypeDefinition SetupDefinition()
    {
      // SetupDefinition runs from the constructor after static initialization, so all four
      // definitions and m_CurrentVersion are set when the array is built; the array order is the
      // order given to the definition.
      return new TaskTypeDefinition(CheckCrossingSubSurfacesTaskSerializer.TAG,
                                    Properties.Resources.GeoSuiteCheckCrossingSubSurfacesTaskSerializer_NAME,
                                    Properties.Resources.GeoSuiteCheckCrossingSubSurfacesTaskSerializer_DESCRIPTION,
                                    ConfigurationResources.TaskType_CheckCrossingSubSurfaces_16,
                                    new[]
                                          {
                                            m_UpperSubSurfacePropDef,
                                            m_LowerSubSurfacePropDef,
                                            m_InputBoreHolesPropDef,
                                            m_TolerancePropDef,
                                          },
                                    null, false, m_CurrentVersion);
    }

    #endregion

    #region Property methods
    /////////////////////////////////////////////////////////////////////////

    public QuadriSelection UpperSubSurface
    {
      get { return GetSelection(m_UpperSubSurfacePropDef); }
      set { SetSelection(m_UpperSubSurfacePropDef, value); }
    }

    public QuadriSelection LowerSubSurface
    {
      get { return GetSelection(m_LowerSubSurfacePropDef); }
      set { SetSelection(m_LowerSubSurfacePropDef, value); }
    }

    public QuadriSelection InputBoreHoles
    {
      get { return GetSelection(m_InputBoreHolesPropDef); }
      set { SetSelection(m_InputBoreHolesPropDef, value); }
    }

    public double Tolerance
    {
      // An unset tolerance returns 0.0, the same as one stored as zero.
      get { return GetDoubleProperty(m_TolerancePropDef) ?? 0.0; }
      set { SetDoubleProperty(m_TolerancePropDef, value); }
    }
    #endregion
  }
}
