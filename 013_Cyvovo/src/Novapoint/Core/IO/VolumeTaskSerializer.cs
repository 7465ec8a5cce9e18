/*
 * Defines the volume calculation task type and maps its fourteen settings to typed properties. The
 * property definitions are static, and two of them carry enum value lists built by helper methods
 * during static initialization. SetupDefinition gathers them into a definition with no child
 * permission rules and version 1.10, which goes to the AttachedProjectFileTaskSerializerBase
 * constructor. Each property reads or writes through a base accessor keyed by its definition; enum
 * getters map an unset value to Undefined, while the chainage, step, grid size and flag getters
 * fall back to 0 or false. The two file attachments each offer a read-only path plus two separate
 * ways of storing a file.
 */
using System;
using System.Collections.Generic;
using static Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO {
    public class VolumeTaskSerializer : AttachedProjectFileTaskSerializerBase
    {
        public const string TAG = "VolumeCalculation";

        /// <summary>
        /// Protected, unlike the other definitions, so derived serializers can use it. Its
        /// initializer calls GetSurfaceGeometryTypeEnumValues during static initialization; that
        /// method only builds an array from resource strings.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_SurfaceTypePropDef = new TaskPropertyDefinition(
            "SurfaceType",
            OUTPUTSURFACETYPE_PROPERTY_CAPTION,
            OUTPUTSURFACETYPE_PROPERTY_DESCRIPTION,
            GetSurfaceGeometryTypeEnumValues(),
            true);

        /// <summary>
        /// Integer property; GridSize reads 0 when unset.
        /// </summary>
        private static readonly TaskPropertyDefinition m_GridSizePropDef = new TaskPropertyDefinition(
            "GridSize",
            VOLUMEGRIDSIZE_PROPERTY_CAPTION,
            VOLUMEGRIDSIZE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer,
            true);

        /// <summary>
        /// Enum-typed definition: instead of a TaskPropertyType, it is given the list of allowed
        /// values from GetSegmentationTypeEnumValues.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SegmentationTypePropDef = new TaskPropertyDefinition(
            "SegmentationType",
            SEGMENTATIONTYPE_PROPERTY_CAPTION,
            SEGMENTATIONTYPE_PROPERTY_DESCRIPTION,
            GetSegmentationTypeEnumValues(),
            true);

        private static readonly TaskPropertyDefinition m_AlignmentTaskIdPropDef = new TaskPropertyDefinition(
            "AlignmentTaskId",
            VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_CAPTION,
            VOLUMESEGMANTATIONALIFNMENTTASKID_PROPERTY_DESCRIPTION,
            TaskPropertyType.TaskRelationStrongSingle,
            true);

        private static readonly TaskPropertyDefinition m_StartChainagePropDef = new TaskPropertyDefinition(
            "StartChainage",
            VOLUMESEGMANTATIONFROMSTATION_PROPERTY_CAPTION,
            VOLUMESEGMANTATIONFROMSTATION_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_EndChainagePropDef = new TaskPropertyDefinition(
            "EndChainage",
            VOLUMESEGMANTATIONTOSTATION_PROPERTY_CAPTION,
            VOLUMESEGMANTATIONTOSTATION_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_SegmentationStepPropDef = new TaskPropertyDefinition(
            "SegmentationStep",
            VOLUMESEGMANTATIONSTEP_PROPERTY_CAPTION,
            VOLUMESEGMANTATIONSTEP_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_UserDefinedSegmentationFilePropDef = new TaskPropertyDefinition(
            "UserDefinedSegmentationFile",
            USERDEFINED_SEGMANTATION_PROPERTY_CAPTION,
            USERDEFINED_SEGMANTATION_PROPERTY_DESCRIPTION,
            TaskPropertyType.Attachment,
            true);

        /// <summary>
        /// The only definition built without the trailing flag argument; FeatureSelection reads and
        /// writes it as a QuadriSelection.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FeatureQueryPropDef = new TaskPropertyDefinition(
            "FeatureSelection",
            VOLUMEFEATUREQUERY_PROPERTY_CAPTION,
            VOLUMEFEATUREQUERY_PROPERTY_DESCRIPTION,
            TaskPropertyType.NormalInputQuery);

        private static readonly TaskPropertyDefinition m_DefinitionFilePropDef = new TaskPropertyDefinition(
            "DefinitionFile",
            VOLUMEDEFINITIONFILE_PROPERTY_CAPTION,
            VOLUMEDEFINITIONFILE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Attachment,
            true);

        private static readonly TaskPropertyDefinition m_DefinitionGroupPropDef = new TaskPropertyDefinition(
            "DefinitionGroup",
            VOLUMEDEFINITIONGROUP_PROPERTY_CAPTION,
            VOLUMEDEFINITIONGROUP_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Boolean read by SegmentationFullLength; unset reads as false.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SegmentationFullLengthPropDef = new TaskPropertyDefinition(
                "FullChainageLength",
                RoadDesignTool_FullExtension_PROPERTY_CAPTION,
                RoadDesignTool_FullExtension_PROPERTY_DESCRIPTION,
                TaskPropertyType.Boolean,
                true
            );

        private static readonly TaskPropertyDefinition m_DoCreateVolumeFeaturePropDef = new TaskPropertyDefinition(
            "CreateVolumeFeature",
            VOLUMECREATEFEATURE_PROPERTY_CAPTION,
            VOLUMECREATEFEATURE_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean,
            true);

        private static readonly TaskPropertyDefinition m_DoCreateVolumeGeometryPropDef = new TaskPropertyDefinition(
            "CreateVolumeGeometry",
            VOLUMECREATEGEOMETRY_PROPERTY_CAPTION,
            VOLUMECREATEGEOMETRY_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean,
            true);

        /// <summary>
        /// SetupDefinition builds the definition, which is passed straight to the base constructor;
        /// the class keeps no instance state of its own.
        /// </summary>
        public VolumeTaskSerializer()
            : base(SetupDefinition())
        {
        }

        public SurfaceGeometryType SurfaceGeometryType
        {
            get
            {
                // GetEnumProperty may return null when nothing is stored, and that case becomes
                // Undefined. A stored int is cast without checking it against the listed values,
                // so an unlisted number yields an enum value other than Undefined, Tin or Grid.
                var enumValue = GetEnumProperty(m_SurfaceTypePropDef);
                return enumValue != null ? (SurfaceGeometryType) enumValue.Value : SurfaceGeometryType.Undefined;
            }

            // Stored as the enum's int value, the same number used for the matching
            // TaskPropertyEnumValue.
            set => SetEnumProperty(m_SurfaceTypePropDef, (int) value);
        }

        public int GridSize
        {
            get => GetIntegerProperty(m_GridSizePropDef) ?? 0;

            set => SetIntegerProperty(m_GridSizePropDef, value);
        }

        public SegmentationType SegmentationType
        {
            get
            {
                var enumValue = GetEnumProperty(m_SegmentationTypePropDef);
                // Same null-to-Undefined mapping and unchecked cast as SurfaceGeometryType,
                // against Undefined, Interval and UserDefined.
                return enumValue != null ? (SegmentationType) enumValue.Value : SegmentationType.Undefined;
            }

            set => SetEnumProperty(m_SegmentationTypePropDef, (int) value);
        }

        public int AlignmentTaskId
        {
            // No fallback: whatever int the base relation getter returns is passed on.
            get => GetSingleTaskRelationProperty(m_AlignmentTaskIdPropDef);

            set => SetSingleTaskRelationProperty(m_AlignmentTaskIdPropDef, value);
        }

        public double StartChainage
        {
            // StartChainage and EndChainage both read 0 when unset; nothing here relates them to
            // each other or to SegmentationFullLength.
            get => GetDoubleProperty(m_StartChainagePropDef) ?? 0;

            set => SetDoubleProperty(m_StartChainagePropDef, value);
        }

        public double EndChainage
        {
            get => GetDoubleProperty(m_EndChainagePropDef) ?? 0;

            set => SetDoubleProperty(m_EndChainagePropDef, value);
        }

        public bool SegmentationFullLength
        {
            get => GetBooleanProperty(m_SegmentationFullLengthPropDef) ?? false;

            set => SetBooleanProperty(m_SegmentationFullLengthPropDef, value);

        }

        public double SegmentationStep
        {
            // Reads 0 when unset; nothing here rejects a zero or negative step.
            get => GetDoubleProperty(m_SegmentationStepPropDef) ?? 0;

            set => SetDoubleProperty(m_SegmentationStepPropDef, value);
        }

        /// <summary>
        /// Read-only path; writing goes through ApplyUserDefinedSegmentationFile or
        /// SetAbsoluteUserDefinedSegmentationFile.
        /// </summary>
        public string UserDefinedSegmentationFile => GetFullPathOfAttachment(m_UserDefinedSegmentationFilePropDef);

        public void ApplyUserDefinedSegmentationFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_UserDefinedSegmentationFilePropDef);
        }

        /// <summary>
        /// Stores through SetAttachmentProperty instead of ApplyAttachment, which the Apply method
        /// uses; the caller chooses the route.
        /// </summary>
        public void SetAbsoluteUserDefinedSegmentationFile(string fullFileName)
        {
            SetAttachmentProperty(m_UserDefinedSegmentationFilePropDef, fullFileName);
        }

        public bool DoCreateVolumeFeature
        {
            get => GetBooleanProperty(m_DoCreateVolumeFeaturePropDef) ?? false;

            set => SetBooleanProperty(m_DoCreateVolumeFeaturePropDef, value);
        }

        public bool DoCreateVolumeGeometry
        {
            get => GetBooleanProperty(m_DoCreateVolumeGeometryPropDef) ?? false;

            set => SetBooleanProperty(m_DoCreateVolumeGeometryPropDef, value);
        }

        public QuadriSelection FeatureSelection
        {
            get => GetSelection(m_FeatureQueryPropDef);

            set => SetSelection(m_FeatureQueryPropDef, value);
        }

        /// <summary>
        /// Read-only path; writing goes through ApplyDefinitionFile or SetAbsoluteDefinitionFile.
        /// </summary>
        public string DefinitionFile => GetFullPathOfAttachment(m_DefinitionFilePropDef);

        public void ApplyDefinitionFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_DefinitionFilePropDef);
        }

        /// <summary>
        /// Same split as for the segmentation file: SetAttachmentProperty here, ApplyAttachment in
        /// ApplyDefinitionFile.
        /// </summary>
        public void SetAbsoluteDefinitionFile(string fullFileName)
        {
            SetAttachmentProperty(m_DefinitionFilePropDef, fullFileName);
        }

        public string DefinitionGroup
        {
            // No fallback: returns the stored string, or whatever the base getter gives for an
            // unset one.
            get => GetStringProperty(m_DefinitionGroupPropDef);

            set => SetStringProperty(m_DefinitionGroupPropDef, value);
        }

        /// <summary>
        /// Lists all fourteen definitions, renders the 16 by 16 icon from the SVG resource, and
        /// passes null for child permission rules, then false and version 1.10. The array order
        /// differs from the declaration order, with the feature query placed after the two creation
        /// flags.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            var propertyDefinitions = new[]
            {
                m_SurfaceTypePropDef,
                m_GridSizePropDef,
                m_SegmentationTypePropDef,
                m_AlignmentTaskIdPropDef,
                m_StartChainagePropDef,
                m_EndChainagePropDef,
                m_SegmentationFullLengthPropDef,
                m_SegmentationStepPropDef,
                m_UserDefinedSegmentationFilePropDef,
                m_DoCreateVolumeFeaturePropDef,
                m_DoCreateVolumeGeometryPropDef,
                m_FeatureQueryPropDef,
                m_DefinitionFilePropDef,
                m_DefinitionGroupPropDef
            };

            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(
                nameof(ConfigurationResources.ModelingVolumes_svg),
                ConfigurationResources.ModelingVolumes_svg,
                16,
                16
            );

            return new TaskTypeDefinition(
                TAG,
                VolumeTaskSerializer_NAME,
                VolumeTaskSerializer_DESCRIPTION,
                icon,
                ConfigurationResources.ModelingVolumes_svg,
                propertyDefinitions,
                null,
                false,
                new Version(1, 10));
        }

        /// <summary>
        /// Three values: Undefined has only a caption, while Tin and Grid also have a description.
        /// Each value's number is the enum's own int, which the property getter and setter convert
        /// to and from.
        /// </summary>
        private static IEnumerable<TaskPropertyEnumValue> GetSurfaceGeometryTypeEnumValues()
        {
            return new[]
            {
                new TaskPropertyEnumValue(
                    (int) SurfaceGeometryType.Undefined,
                    OUTPUTSURFACETYPE_EnumValue_Undefined),
                new TaskPropertyEnumValue((int) SurfaceGeometryType.Tin,
                    OUTPUTSURFACETYPE_EnumValue_Tin,
                    OUTPUTSURFACETYPE_EnumValueDescription_Tin),
                new TaskPropertyEnumValue((int) SurfaceGeometryType.Grid,
                    OUTPUTSURFACETYPE_EnumValue_Grid,
                    OUTPUTSURFACETYPE_EnumValueDescription_Grid)
            };
        }

        /// <summary>
        /// Same layout for segmentation: Undefined has a caption only, while Interval and
        /// UserDefined also have descriptions.
        /// </summary>
        private static IEnumerable<TaskPropertyEnumValue> GetSegmentationTypeEnumValues()
        {
            return new[]
            {
                new TaskPropertyEnumValue(
                    (int) SegmentationType.Undefined,
                    SEGMENTATIONTYPE_EnumValue_Undefined),
                new TaskPropertyEnumValue((int) SegmentationType.Interval,
                    SEGMENTATIONTYPE_EnumValue_Interval,
                    SEGMENTATIONTYPE_EnumValueDescription_Interval),
                new TaskPropertyEnumValue((int) SegmentationType.UserDefined,
                    SEGMENTATIONTYPE_EnumValue_UserDefined,
                    SEGMENTATIONTYPE_EnumValueDescription_UserDefined)
            };
        }
    }
}
