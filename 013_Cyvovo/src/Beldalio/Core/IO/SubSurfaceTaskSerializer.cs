/*
 * Defines a sub-surface task type on top of SurfaceTaskSerializer. The static SetupDefinition
 * builds the definition from six static property definitions and passes it to the base
 * constructor. InitializeDefinition is overridden to throw, so the constructor is the only source
 * of the definition. The typed properties read values through base helpers and map a missing value
 * to 0, so "not set" and an explicit 0 read the same.
 */
using System;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using System.Drawing;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
  /// <summary>
  /// A class to create or read a task of type 'SubSurface'.
  /// Note: This class is a thin typesafe wrapper around QuadriTaskDefinition.
  /// </summary>
  public class SubSurfaceTaskSerializer : SurfaceTaskSerializer
  {
    /// <summary>
    /// The tag of this task type.
    /// </summary>
    public const string TAG = "SubSurface";

    /// <summary>
    /// Offset is stored with the Height measurement type.
    /// </summary>
    private static readonly TaskPropertyDefinition m_OffsetSurfacePropDef = new TaskPropertyDefinition(
        "OFFSETSURFACE",
        Resources.OFFSETSURFACE_PROPERTY_CAPTION,
        Resources.OFFSETSURFACE_PROPERTY_DESCRIPTION,
        MeasurementType.Height, true, true);

    private static readonly TaskPropertyDefinition m_MaterialTypeAttributeIdPropDef = new TaskPropertyDefinition(
        "MaterialTypeAttributeId",
        Resources.MaterialTypeAttributeId_PROPERTY_CAPTION,
        Resources.MaterialTypeAttributeId_PROPERTY_DESCRIPTION,
        TaskPropertyType.Integer);

    private static readonly TaskPropertyDefinition m_MaterialTypePropDef = new TaskPropertyDefinition(
        "MaterialType",
        Resources.MaterialType_PROPERTY_CAPTION,
        Resources.MaterialType_PROPERTY_DESCRIPTION,
        TaskPropertyType.Integer);

    private static readonly TaskPropertyDefinition m_MaterialClassificationAttributeIdPropDef = new TaskPropertyDefinition(
        "MaterialClassificationAttributeId",
        Resources.MaterialClassificationAttributeId_PROPERTY_CAPTION,
        Resources.MaterialClassificationAttributeId_PROPERTY_DESCRIPTION,
        TaskPropertyType.Integer);

    private static readonly TaskPropertyDefinition m_MaterialClassificationPropDef = new TaskPropertyDefinition(
        "MaterialClassification",
        Resources.MaterialClassification_PROPERTY_CAPTION,
        Resources.MaterialClassification_PROPERTY_DESCRIPTION,
        TaskPropertyType.Integer);

    private static readonly TaskPropertyDefinition m_FollowSurfacePropDef = new TaskPropertyDefinition(
        "FollowSurface",
        Resources.FollowSurface_PROPERTY_CAPTION,
        Resources.FollowSurface_PROPERTY_DESCRIPTION,
        TaskPropertyType.NormalInputQuery);

    /// <summary>
    /// Initializes a new instance of the <see cref="SubSurfaceTaskSerializer"/> class.
    /// </summary>
    public SubSurfaceTaskSerializer() : base(SetupDefinition()) { }

    /// <summary>
    /// A missing value (null) reads as 0.
    /// </summary>
    public double Offset
    {
      get { double? offset = GetDoubleProperty(m_OffsetSurfacePropDef); return offset ?? 0; }
      set { SetDoubleProperty(m_OffsetSurfacePropDef, value); }
    }

    /// <summary>
    /// Like the other integer accessors below, this getter returns 0 when the stored value is
    /// missing.
    /// </summary>
    public int MaterialTypeAttributeId
    {
      get { int? offset = GetIntegerProperty(m_MaterialTypeAttributeIdPropDef); return offset ?? 0; }
      set { SetIntegerProperty(m_MaterialTypeAttributeIdPropDef, value); }
    }

    public int MaterialType
    {
      get { int? offset = GetIntegerProperty(m_MaterialTypePropDef); return offset ?? 0; }
      set { SetIntegerProperty(m_MaterialTypePropDef, value); }
    }

    public int MaterialClassificationAttributeId
    {
      get { int? offset = GetIntegerProperty(m_MaterialClassificationAttributeIdPropDef); return offset ?? 0; }
      set { SetIntegerProperty(m_MaterialClassificationAttributeIdPropDef, value); }
    }

    public int MaterialClassification
    {
      get { int? offset = GetIntegerProperty(m_MaterialClassificationPropDef); return offset ?? 0; }
      set { SetIntegerProperty(m_MaterialClassificationPropDef, value); }
    }

    /// <summary>
    /// Reads and writes a selection query stored under the "FollowSurface" key.
    /// </summary>
    public QuadriSelection FollowSurfaceSelection
    {
      get { return GetSelection(m_FollowSurfacePropDef); }
      set { SetSelection(m_FollowSurfacePropDef, value); }
    }

    /// <summary>
    /// The six definitions are listed here, so values stored under these keys belong to definition
    /// version 1.20; the icon is a 16×16 render of the same SVG passed alongside it.
    /// </summary>
    static TaskTypeDefinition SetupDefinition()
    {
      Image bitmap = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingSubSurface_svg", ConfigurationResources.ModelingSubSurface_svg, 16, 16);

      return new TaskTypeDefinition(TAG,
          Resources.SubSurfaceTaskSerializer_NAME,
          Resources.SubSurfaceTaskSerializer_DESCRIPTION,
          bitmap,
          ConfigurationResources.ModelingSubSurface_svg,
          new TaskPropertyDefinition[]
              {
                m_OffsetSurfacePropDef,
                m_MaterialTypeAttributeIdPropDef,
                m_MaterialTypePropDef,
                m_FollowSurfacePropDef,
                m_MaterialClassificationAttributeIdPropDef,
                m_MaterialClassificationPropDef
              },
              null, // childPermissionRules
          false, // allowQuit
              new Version("1.20")
              );
    }

    /// <summary>
    /// Initialized the definition for this task type.
    /// </summary>
    /// <returns>The task type definition</returns>
    protected override TaskTypeDefinition InitializeDefinition()
    {
      // Any call fails, because the definition for this class comes only from SetupDefinition
      // through the constructor.
      throw new InvalidOperationException("InitializeDefinition should not be called on this class.");
    }
  }
}
