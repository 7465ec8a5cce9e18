using Cyvovo.Core.UI.Utils;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Defines the task serializer for the freeform surfaces volume task type.
    /// </summary>
    public class FreeformSurfacesVolumeTaskSerializer : AttachedProjectFileTaskSerializerBase
    {
        #region Constants

        /// <summary>
        /// The task type tag.
        /// </summary>
        #pragma warning disable S2386
        #pragma warning restore S2386
        public const string TAG = "VolumeBetweenSurfaces";

        #endregion

        #region Task Property Definitions
#pragma warning disable S2386
        #pragma warning disable S4487
        #region Surface Geometry Type

        /// <summary>
        /// Defines the Surface Geometry Type Property
        /// </summary>
        protected static readonly TaskPropertyDefinition m_SurfaceGeometryTypePropDef = new TaskPropertyDefinition(
            "SurfaceType",
            Resources.OUTPUTSURFACETYPE_PROPERTY_CAPTION,
            Resources.OUTPUTSURFACETYPE_PROPERTY_DESCRIPTION,
            GetSurfaceGeometryTypeEnumValues(), true);

        #endregion

        #region GridSize

        /// <summary>
        /// Defines the GridSize Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_GridSizePropDef = new TaskPropertyDefinition(
            "GridSize",
            Resources.VOLUMEGRIDSIZE_PROPERTY_CAPTION,
            Resources.VOLUMEGRIDSIZE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer, true);

        #endregion

        #region InputSurfacesQuery

        /// <summary>
        /// Defines the InputSurfacesQuery Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_InputSurfacesQueryPropDef = new TaskPropertyDefinition(
            "InputSurfaceSelection",
            Resources.FREEFORMSURFACESVOLUME_INPUTSURFACESQUERY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_INPUTSURFACESQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true, true);

        #endregion

        #region OuterBoundariesQuery

        /// <summary>
        /// Defines the OuterBoundariesQuery Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_OuterBoundariesQueryPropDef = new TaskPropertyDefinition(
            "OuterBoundariesSelection",
            Resources.FREEFORMSURFACESVOLUME_OUTERBOUNDARIESQUERY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true, true);

        #endregion

        #region HolesQuery

        /// <summary>
        /// Defines the HolesQuery Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_HolesQueryPropDef = new TaskPropertyDefinition(
            "HolesSelection",
            Resources.FREEFORMSURFACESVOLUME_HOLESQUERY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_HOLESQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true, true);

        #endregion

        #region LowestQuery

        /// <summary>
        /// Defines the LowestQuery Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_LowestQueryPropDef = new TaskPropertyDefinition(
            "LowestSurfaceSelection",
            Resources.FREEFORMSURFACESVOLUME_LOWESTQUERY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_LOWESTQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true, true);

        #endregion

        #region HighestQuery

        /// <summary>
        /// Defines the HighestQuery Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_HighestQueryPropDef = new TaskPropertyDefinition(
            "HighestSurfaceSelection",
            Resources.FREEFORMSURFACESVOLUME_HIGHESTQUERY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_HIGHESTQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery, true, true);

        #endregion

        #region DoStoreGeometry

        /// <summary>
        /// Defines the DoStoreGeometry Property
        /// </summary>
        private static readonly TaskPropertyDefinition m_DoStoreGeometryPropDef = new TaskPropertyDefinition(
            "DoStoreGeometry",
            Resources.FREEFORMSURFACESVOLUME_DOSTOREGEOMETRY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_DOSTOREGEOMETRY_DESCRIPTION,
            TaskPropertyType.Boolean);

        #endregion

        #region Conversion file

        /// <summary>
        /// Conversion file task definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConversionFilePropDef = new TaskPropertyDefinition(
            "ConversionFile",
            Resources.FREEFORMSURFACESVOLUME_CONVERSIONFILE_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_CONVERSIONFILE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Attachment, true, true);

        #endregion

        #region Use conversion

        /// <summary>
        /// Use conversion task definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DoUseConversionPropDef = new TaskPropertyDefinition(
            "UseConversion",
            Resources.FREEFORMSURFACESVOLUME_DOUSECONVERSION_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_DOUSECONVERSION_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        #endregion

        #region Convert to proxy

        /// <summary>
        /// Convert to proxy task definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DoConvertToProxyPropDef = new TaskPropertyDefinition(
            "DoConvertToProxy",
            Resources.FREEFORMSURFACESVOLUME_DOCONVERTTOPROXY_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_DOCONVERTTOPROXY_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean);

        #endregion

        #region Volume conversion setting file

        /// <summary>
        /// Volume conversion setting file task definition.
        /// </summary>
        #pragma warning disable S2386
        protected static TaskPropertyDefinition m_VolumeConversionSettingFilePropDef = new TaskPropertyDefinition(
            "VolumeConversionFile",
            Resources.FREEFORMSURFACESVOLUME_VOLUMECONVERSIONFILE_PROPERTY_CAPTION,
            Resources.FREEFORMSURFACESVOLUME_VOLUMECONVERSIONFILE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Attachment, false, true);

        #endregion
        #pragma warning restore S4487
        #endregion
        #pragma warning restore S2386
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeformSurfacesVolumeTaskSerializer"/> class.
        /// </summary>
        public FreeformSurfacesVolumeTaskSerializer()
            : base(SetupDefinition())
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the type of geometry that will be created for the surface.
        /// </summary>
        /// <value>The type of the geometry.</value>
        public SurfaceGeometryType SurfaceGeometryType
        {
            // Unset falls back to Undefined, which is also a selectable entry.
            get
            {
                TaskPropertyEnumValue enumValue = GetEnumProperty(m_SurfaceGeometryTypePropDef);
                // The stored int is cast without validation.
                return null != enumValue ? (SurfaceGeometryType)enumValue.Value : SurfaceGeometryType.Undefined;
            }
            set
            {
                // Stored as the underlying int, so renumbering SurfaceGeometryType changes the
                // meaning of saved tasks.
                SetEnumProperty(m_SurfaceGeometryTypePropDef, (int)value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how dense the grid should be.
        /// </summary>
        /// <value>The size of the grid.</value>
        public int GridSize
        {
            get
            {
                // The grid size is not range-checked here; zero or a negative value is stored as
                // given.
                int? retVal = GetIntegerProperty(m_GridSizePropDef);
                if (!retVal.HasValue)
                {
                    // An unset grid size reads as 0, the same as an explicit zero.
                    return 0;
                }
                return retVal.Value;
            }
            set
            {
                SetIntegerProperty(m_GridSizePropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the design surface selection to be converted.
        /// </summary>
        /// <value>The selection.</value>
        public QuadriSelection InputSurfacesSelection
        {
            get
            {
                // The key string "InputSurfaceSelection" differs from the field name and is what
                // is persisted.
                return GetSelection(m_InputSurfacesQueryPropDef);
            }
            set
            {
                SetSelection(m_InputSurfacesQueryPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the design surface selection which outer boundaries will be used.
        /// </summary>
        /// <value>The boundaries selection.</value>
        public QuadriSelection OuterBoundariesSelection
        {
            get
            {
                return GetSelection(m_OuterBoundariesQueryPropDef);
            }
            set
            {
                SetSelection(m_OuterBoundariesQueryPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the design surface selection selection which holes will be used.
        /// </summary>
        /// <value>The holes selection.</value>
        public QuadriSelection HolesSelection
        {
            get
            {
                return GetSelection(m_HolesQueryPropDef);
            }
            set
            {
                SetSelection(m_HolesQueryPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the design surface selection which will be used as the lowest surface.
        /// </summary>
        /// <value>The lowest surface.</value>
        public QuadriSelection LowestSurfaceSelection
        {
            get
            {
                return GetSelection(m_LowestQueryPropDef);
            }
            set
            {
                SetSelection(m_LowestQueryPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets the design surface selection which will be used as the highest surface.
        /// </summary>
        /// <value>The highest surface.</value>
        public QuadriSelection HighestSurfaceSelection
        {
            get
            {
                return GetSelection(m_HighestQueryPropDef);
            }
            set
            {
                SetSelection(m_HighestQueryPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether geometry should be created.
        /// </summary>
        /// <value><c>true</c> if geometry store should be done; otherwise, <c>false</c>.</value>
        public bool DoStoreGeometry
        {
            get
            {
                bool? result = GetBooleanProperty(m_DoStoreGeometryPropDef);
                // Unset means false here, unlike the design curve flags, which default to true.
                return result.HasValue && result.Value;
            }
            set
            {
                SetBooleanProperty(m_DoStoreGeometryPropDef, value);
            }
        }

        /// <summary>
        /// Gets the conversion file.
        /// </summary>
        /// <value>The conversion file.</value>
        public string ConversionFile => GetFullPathOfAttachment(m_ConversionFilePropDef);

        /// <summary>
        /// Applies the conversion file.
        /// </summary>
        /// <param name="fullFileName">The full file name.</param>
        public void ApplyConversionFile(string fullFileName)
        {
            // ApplyAttachment is used here, while SetAbsoluteConversionFile stores the path
            // through SetAttachmentProperty; the two go through different base class calls.
            ApplyAttachment(fullFileName, m_ConversionFilePropDef);
        }

        /// <summary>
        /// Sets the absolute path to the conversion file.
        /// </summary>
        /// <param name="fullFileName">Name of the full file.</param>
        public void SetAbsoluteConversionFile(string fullFileName)
        {
            // Stores the path through SetAttachmentProperty rather than ApplyAttachment.
            SetAttachmentProperty(m_ConversionFilePropDef, fullFileName);
        }

        /// <summary>
        /// Gets or sets whether a conversion file will be used
        /// </summary>
        /// <value>"True" if a conversion file will be used, otherwise "False".</value>
        public bool DoUseConversion
        {
            get
            {
                bool? result = GetBooleanProperty(m_DoUseConversionPropDef);
                // Unset means false.
                return result.HasValue && result.Value;
            }
            set
            {
                SetBooleanProperty(m_DoUseConversionPropDef, value);
            }
        }

        /// <summary>
        /// Gets or sets whether a geometry selection should be converted.
        /// </summary>
        /// <value>"True" if a selection should be converted, otherwise "False".</value>
        public bool DoConvertToProxy
        {
            get
            {
                bool? result = GetBooleanProperty(m_DoConvertToProxyPropDef);
                // Unset means false.
                return result.HasValue && result.Value;
            }
            set
            {
                SetBooleanProperty(m_DoConvertToProxyPropDef, value);
            }
        }

        /// <summary>
        /// Gets the conversion setting file.
        /// </summary>
        /// <value>The conversion file.</value>
        public string ConversionSettingFile => GetFullPathOfAttachment(m_VolumeConversionSettingFilePropDef);

        /// <summary>
        /// Applies the conversion setting file.
        /// </summary>
        /// <param name="fullFileName">The full file name.</param>
        public void ApplyConversionSettingFile(string fullFileName)
        {
            // ApplyAttachment is used here, while SetAbsoluteConversionSettingFile goes through
            // SetAttachmentProperty.
            ApplyAttachment(fullFileName, m_VolumeConversionSettingFilePropDef);
        }

        /// <summary>
        /// Sets the absolute path to the conversion setting file.
        /// </summary>
        /// <param name="fullFileName">Name of the full file.</param>
        public void SetAbsoluteConversionSettingFile(string fullFileName)
        {
            // Stores the path through SetAttachmentProperty rather than ApplyAttachment.
            SetAttachmentProperty(m_VolumeConversionSettingFilePropDef, fullFileName);
        }

        #endregion

        #region Task Type Definition and Construction

        /// <summary>
        /// Sets up the definition.
        /// </summary>
        /// <returns></returns>
        private static TaskTypeDefinition SetupDefinition()
        {
            // All twelve definitions must be listed here; a field left out is never registered on
            // the task type.
            TaskPropertyDefinition[] definitions =
            {
                m_SurfaceGeometryTypePropDef,
                m_GridSizePropDef,
                m_InputSurfacesQueryPropDef,
                m_OuterBoundariesQueryPropDef,
                m_HolesQueryPropDef,
                m_LowestQueryPropDef,
                m_HighestQueryPropDef,
                m_DoStoreGeometryPropDef,
                m_ConversionFilePropDef,
                m_DoUseConversionPropDef,
                m_DoConvertToProxyPropDef,
                m_VolumeConversionSettingFilePropDef
            };

            // The definition version 1.1 is passed into the type definition; change it together
            // with any change to the property set.
            System.Version definitionVersion = new System.Version(1, 1);
            // The SVG resource is rasterised to a 16 by 16 bitmap, and the raw SVG is passed
            // alongside it as well.
            System.Drawing.Image icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("ModelingVolumes_svg", ConfigurationResources.ModelingVolumes_svg, 16, 16);
            // Null is passed for child permission rules, and false for the flag that
            // IntersectionTaskSerializer sets to true.
            return new TaskTypeDefinition(
                TAG,
                Resources.FREEFORMSURFACESVOLUME_TASKSERIALIZER_NAME,
                Resources.FREEFORMSURFACESVOLUME_TASKSERIALIZER_DESCRIPTION,
                icon,
                ConfigurationResources.ModelingVolumes_svg,
                definitions,
                null,
                false,
                definitionVersion
                );
        }

        #endregion

        #region Setup Convenience Stuff
        #pragma warning restore S2386
        /// <summary>
        /// Returns the code to description pairs for the surface geometry type 
        /// </summary>
        /// <returns>A list of enumeration to description pairs.</returns>
        private static System.Collections.Generic.IEnumerable<TaskPropertyEnumValue> GetSurfaceGeometryTypeEnumValues()
        {
            // The int codes listed here are the only values offered for SurfaceGeometryType.
            return new[]
                        {
                            new TaskPropertyEnumValue((int)SurfaceGeometryType.Undefined,
                                Resources.OUTPUTSURFACETYPE_EnumValue_Undefined),

                            new TaskPropertyEnumValue((int)SurfaceGeometryType.Tin,
                                Resources.OUTPUTSURFACETYPE_EnumValue_Tin,
                                Resources.OUTPUTSURFACETYPE_EnumValueDescription_Tin),

                            new TaskPropertyEnumValue((int)SurfaceGeometryType.Grid,
                                Resources.OUTPUTSURFACETYPE_EnumValue_Grid,
                                Resources.OUTPUTSURFACETYPE_EnumValueDescription_Grid)
                        };
        }

        #endregion
    }
}
