/*
 * Defines one kind of design task that holds tunnel scanner data settings and exposes them as
 * typed properties. CreateTaskTypeDefinition combines thirteen static property definitions into a
 * TaskTypeDefinition, which is handed to the DesignTaskSerializerBase constructor. Every property
 * then reads and writes through base-class accessors keyed by one of those definitions. Numeric,
 * color and flag getters fall back to fixed defaults when nothing is stored. The
 * IConversionFileSerializer members forward to a ConversionFileProperties helper that is created
 * once the base constructor has run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO {
    /// <summary>
    /// The only instance field is the conversion-file helper; every other property is kept through
    /// the base class's property accessors.
    /// </summary>
    public class TunnelScannerDataTaskSerializer : DesignTaskSerializerBase, IConversionFileSerializer
    {
        /// <summary>
        /// Type tag passed as the first argument of the task type definition; it is public so other
        /// code can refer to this task type by the same string.
        /// </summary>
        public const string TAG = "TunnelScannerData";

        /// <summary>
        /// Created in the constructor with this instance, so it exists only after the base
        /// constructor has finished; the four conversion-file members forward to it.
        /// </summary>
        private readonly ConversionFileProperties m_ConversionFileProperties;

        /// <summary>
        /// Single strong relation to another task; TunnelTaskReference reads and writes it as an
        /// int.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedTunnelTaskPropDef = new TaskPropertyDefinition(
            "ConnectedTunnelTask",
            Resources.ConnectedTunnelTask_PROPERTY_CAPTION,
            Resources.ConnectedTunnelTask_PROPERTY_DESCRIPTION,
            TaskPropertyType.TaskRelationStrongSingle,
            true);

        private static readonly TaskPropertyDefinition m_FromChainageTaskPropDef = new TaskPropertyDefinition(
            "FromChainage",
            Resources.TunnelScannerDataFromChainage_PROPERTY_CAPTION,
            Resources.TunnelScannerDataFromChainage_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_ToChainageTaskPropDef = new TaskPropertyDefinition(
            "ToChainage",
            Resources.TunnelScannerDataToChainage_PROPERTY_CAPTION,
            Resources.TunnelScannerDataToChainage_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_VerticalRoadReferenceOffsetTaskPropDef = new TaskPropertyDefinition(
            "VerticalRoadReferenceOffset",
            Resources.TunnelScannerDataRoadLineOffset_PROPERTY_CAPTION,
            Resources.TunnelScannerDataRoadLineOffset_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_MaxAllowedTriangleLengthTaskPropDef = new TaskPropertyDefinition(
            "MaxAllowedTriangleLength",
            Resources.TunnelScannerDataMaxTriangleLength_PROPERTY_CAPTION,
            Resources.TunnelScannerDataMaxTriangleLength_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        private static readonly TaskPropertyDefinition m_PointIntervalAroundChainageTaskPropDef = new TaskPropertyDefinition(
            "PointIntervalAroundChainage",
            Resources.TunnelScannerDataIntervalToShow_PROPERTY_CAPTION,
            Resources.TunnelScannerDataIntervalToShow_PROPERTY_DESCRIPTION,
            TaskPropertyType.Double,
            true);

        /// <summary>
        /// Colors are stored as Integer properties holding a packed ARGB value as produced by
        /// Color.ToArgb; PointsColor and SectionColor supply the defaults.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PointsColorTaskPropDef = new TaskPropertyDefinition(
            "PointsColor",
            Resources.TunnelScannerDataPointsColor_PROPERTY_CAPTION,
            Resources.TunnelScannerDataPointsColor_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer,
            false);

        private static readonly TaskPropertyDefinition m_SectionColorTaskPropDef = new TaskPropertyDefinition(
            "SectionColor",
            Resources.TunnelScannerDataSectionColor_PROPERTY_CAPTION,
            Resources.TunnelScannerDataSectionColor_PROPERTY_DESCRIPTION,
            TaskPropertyType.Integer,
            false);

        private static readonly TaskPropertyDefinition m_IsActiveTaskPropDef = new TaskPropertyDefinition(
            "IsActive",
            Resources.TunnelScannerDataIsActive_PROPERTY_CAPTION,
            Resources.TunnelScannerDataIsActive_PROPERTY_DESCRIPTION,
            TaskPropertyType.Boolean,
            true);

        /// <summary>
        /// A plain list of strings, separate from the InputFiles and ScriptFiles attachment lists
        /// below; nothing in this class keeps them in step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_InputPointFilesAndScriptsTaskPropDef = new TaskPropertyDefinition(
            "InputPointFilesAndScripts",
            Resources.TunnelScannerDataInputFileNames_PROPERTY_CAPTION,
            Resources.TunnelScannerDataInputFileNames_PROPERTY_DESCRIPTION,
            TaskPropertyType.StringList,
            false);

        /// <summary>
        /// OutputFile holds a single attachment, while InputFiles and ScriptFiles hold attachment
        /// lists; all three are read back as paths through the base class.
        /// </summary>
        private static readonly TaskPropertyDefinition m_OutputFileTaskPropDef = new TaskPropertyDefinition(
            "OutputFile",
            Resources.TunnelScannerDataResultd3dFile_PROPERTY_CAPTION,
            Resources.TunnelScannerDataResultd3dFile_PROPERTY_DESCRIPTION,
            TaskPropertyType.Attachment,
            true);

        private static readonly TaskPropertyDefinition m_InputFilesTaskPropDef = new TaskPropertyDefinition(
            "InputFiles",
            Resources.TunnelScannerDataInputFiles_PROPERTY_CAPTION,
            Resources.TunnelScannerDataInputFiles_PROPERTY_DESCRIPTION,
            TaskPropertyType.AttachmentList,
            true);

        private static readonly TaskPropertyDefinition m_ScriptFilesTaskPropDef = new TaskPropertyDefinition(
            "ScriptFiles",
            Resources.TunnelScannerDataScriptFiles_PROPERTY_CAPTION,
            Resources.TunnelScannerDataScriptFiles_PROPERTY_DESCRIPTION,
            TaskPropertyType.AttachmentList,
            true);

        /// <summary>
        /// The definition is built before the base constructor runs because the base receives it as
        /// its argument; the helper is created afterwards since it takes this.
        /// </summary>
        public TunnelScannerDataTaskSerializer()
            : base(CreateTaskTypeDefinition())
        {
            m_ConversionFileProperties = new ConversionFileProperties(this);
        }

        /// <summary>
        /// Renders the embedded SVG to a 16 by 16 bitmap for the icon, also hands over the SVG
        /// itself, and registers the property definitions in the order listed. Each constructor
        /// call builds a new definition and renders the icon again.
        /// </summary>
        private static TaskTypeDefinition CreateTaskTypeDefinition()
        {
            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(
                    nameof(ConfigurationResources.PriveLiaScanData_svg),
                    ConfigurationResources.PriveLiaScanData_svg,
                    16,
                    16
                );
            
            var taskTypeDefinition = new TaskTypeDefinition(
                TAG,
                global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TunnelScannerDataTaskSerializer_NAME,
                global::Cyvovo.Novapoint.Core.IO.Properties.Resources.TunnelScannerDataTaskSerializer_DESCRIPTION,
                icon,
                ConfigurationResources.PriveLiaScanData_svg,
                new[]
                {
                    m_ConnectedTunnelTaskPropDef,
                    m_FromChainageTaskPropDef,
                    m_ToChainageTaskPropDef,
                    m_VerticalRoadReferenceOffsetTaskPropDef,
                    m_MaxAllowedTriangleLengthTaskPropDef,
                    m_PointIntervalAroundChainageTaskPropDef,
                    m_PointsColorTaskPropDef,
                    m_SectionColorTaskPropDef,
                    m_IsActiveTaskPropDef,
                    m_InputPointFilesAndScriptsTaskPropDef,
                    m_OutputFileTaskPropDef,
                    m_InputFilesTaskPropDef,
                    m_ScriptFilesTaskPropDef
                }
            );

            // Runs on the finished definition before it is returned, so whatever
            // ConversionFileProperties sets up is already part of the definition the base
            // constructor receives.
            ConversionFileProperties.SetupDefinitions(taskTypeDefinition);

            return taskTypeDefinition;
        }

        public string ConversionFileToMakeResult => m_ConversionFileProperties.ConversionFileToMakeResult;

        public void ApplyConversionFileToMakeResult(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToMakeResult(fullFileName);
        }

        public string ConversionFileToGetInput => m_ConversionFileProperties.ConversionFileToGetInput;

        public void ApplyConversionFileToGetInput(string fullFileName)
        {
            m_ConversionFileProperties.ApplyConversionFileToGetInput(fullFileName);
        }

        /// <summary>
        /// Returns the int from the base relation getter as is; unlike the numeric properties
        /// below, there is no fallback here.
        /// </summary>
        public int TunnelTaskReference
        {
            get => GetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef);

            set => SetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef, value);
        }

        public double FromChainage
        {
            // The ?? fallback applies only to the returned value. When nothing is stored, the
            // getter reports 0 but writes nothing, so a later read still finds the property unset.
            get => GetDoubleProperty(m_FromChainageTaskPropDef) ?? 0;

            set => SetDoubleProperty(m_FromChainageTaskPropDef, value);
        }

        public double ToChainage
        {
            get => GetDoubleProperty(m_ToChainageTaskPropDef) ?? 0;

            set => SetDoubleProperty(m_ToChainageTaskPropDef, value);
        }

        public double VerticalRoadReferenceOffset
        {
            // Unset reads as 2, not 0, and an unset MaxAllowedTriangleLength reads as 1; code that
            // tests for 0 to detect an unset value would miss these.
            get => GetDoubleProperty(m_VerticalRoadReferenceOffsetTaskPropDef) ?? 2;

            set => SetDoubleProperty(m_VerticalRoadReferenceOffsetTaskPropDef, value);
        }

        public double MaxAllowedTriangleLength
        {
            get => GetDoubleProperty(m_MaxAllowedTriangleLengthTaskPropDef) ?? 1;

            set => SetDoubleProperty(m_MaxAllowedTriangleLengthTaskPropDef, value);
        }

        public double PointIntervalAroundChainage
        {
            get => GetDoubleProperty(m_PointIntervalAroundChainageTaskPropDef) ?? 0;

            set => SetDoubleProperty(m_PointIntervalAroundChainageTaskPropDef, value);
        }

        public int PointsColor
        {
            // Unset reads as opaque blue, since Color.Blue.ToArgb() gives the int -16776961
            // (0xFF0000FF). Store a color with Color.ToArgb and read it back with Color.FromArgb.
            get => GetIntegerProperty(m_PointsColorTaskPropDef) ?? Color.Blue.ToArgb();

            set => SetIntegerProperty(m_PointsColorTaskPropDef, value);
        }

        public int SectionColor
        {
            // Unset reads as opaque red, 0xFFFF0000 as ARGB.
            get => GetIntegerProperty(m_SectionColorTaskPropDef) ?? Color.Red.ToArgb();

            set => SetIntegerProperty(m_SectionColorTaskPropDef, value);
        }

        public bool IsActive
        {
            // A task with no stored flag is treated as active.
            get => GetBooleanProperty(m_IsActiveTaskPropDef) ?? true;

            set => SetBooleanProperty(m_IsActiveTaskPropDef, value);
        }

        public List<string> InputPointFilesAndScripts
        {
            // Returns whatever the base getter returns; there is no fallback for an unset list
            // here.
            get => GetStringListProperty(m_InputPointFilesAndScriptsTaskPropDef);

            set => SetStringListProperty(m_InputPointFilesAndScriptsTaskPropDef, value);
        }

        public string[] InputFiles
        {
            // Reading and writing go through different base helpers: paths come back from
            // GetFullPathOfAttachments, and the setter hands the array to ApplyAttachments.
            get => GetFullPathOfAttachments(m_InputFilesTaskPropDef);

            set => ApplyAttachments(value, m_InputFilesTaskPropDef);
        }

        public string OutputFile
        {
            // Same split as InputFiles, but for a single attachment.
            get => GetFullPathOfAttachment(m_OutputFileTaskPropDef);

            set => ApplyAttachment(value, m_OutputFileTaskPropDef);
        }

        public string[] ScriptFiles
        {
            get => GetFullPathOfAttachments(m_ScriptFilesTaskPropDef);

            set => ApplyAttachments(value, m_ScriptFilesTaskPropDef);
        }
    }
}
