/*
 * Describes a GeoSuite soil data interpretation task with four properties: a strong single
 * relation to a connected task, a double distance, a main project file attachment and a borehole
 * selection. SetupDefinition builds the TaskTypeDefinition for the base constructor. The class
 * implements IProjectFileSerializer, so the main project file can be read as a full path or set
 * through the base class's attachment helpers.
 */
using System;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    public class SoilDataInterpretationTaskSerializer : GeoSuiteSerializerBase, IProjectFileSerializer
    {
        public const string TAG = "GeoSuiteSoilDataInterpretation";
        /// <summary>
        /// SetupDefinition is static because it runs inside the base-constructor call. The static
        /// definitions it lists are initialized by type initialization before then.
        /// </summary>
        public SoilDataInterpretationTaskSerializer() : base(SetupDefinition())
        {
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            return new TaskTypeDefinition(
                    TAG,
                    Properties.Resources.GeoSuiteSoilDataInterpretationSerializer_NAME,
                    Properties.Resources.GeoSuiteSoilDataInterpretationSerializer_DESCRIPTION,
                    ConfigurationResources.TaskType_SoilDataInterpretation_16,
                    new[]
                    {
                        m_ConnectedGOMTaskPropDef,
                        m_DeltaDistanceTaskPropDef,
                        m_MainProjectFilePropDef,
                        m_BoreHolesFromGOMPropDef
                    }
                    , null
                    , false
                    , m_CurrentVersion);
        }

        /// <summary>
        /// Typed Attachment. MainProjectFile, ApplyMainProjectFile and SetAbsoluteMainProjectFile
        /// all go through this one definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_MainProjectFilePropDef =
            new TaskPropertyDefinition("MainProjectFile", Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_CAPTION, Cyvovo.Novapoint.Core.IO.Properties.Resources.GEN_PROPERTY_DESCRIPTION, TaskPropertyType.Attachment, true);

        private static readonly TaskPropertyDefinition m_BoreHolesFromGOMPropDef =
            new TaskPropertyDefinition("BoreHolesFromGOM",
                                       Properties.Resources.SELECTION_PROPERTY_CAPTION,
                                       Properties.Resources.SELECTION_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.NormalInputQuery, true);

        private static readonly TaskPropertyDefinition m_ConnectedGOMTaskPropDef = 
            new TaskPropertyDefinition("ConnectedGOMTask",
                                       Properties.Resources.SoilDataInterpretationConnectedGOMTask_PROPERTY_CAPTION,
                                       Properties.Resources
                                                 .SoilDataInterpretationConnectedGOMTask_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.TaskRelationStrongSingle, true);

        private static readonly TaskPropertyDefinition m_DeltaDistanceTaskPropDef =
            new TaskPropertyDefinition("DeltaDistance",
                                       Properties.Resources.SoilDataInterpretationDeltaDistance_PROPERTY_CAPTION,
                                       Properties.Resources.SoilDataInterpretationDeltaDistance_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.Double, true);

        private static readonly Version m_CurrentVersion = new Version(1, 0);

        /// <summary>
        /// Resolves the stored attachment to a full path through GetFullPathOfAttachment on each
        /// read.
        /// </summary>
        public string MainProjectFile => GetFullPathOfAttachment(m_MainProjectFilePropDef);

        /// <summary>
        /// Goes through ApplyAttachment and marks the file as TypeOfAttachment.Main.
        /// SetAbsoluteMainProjectFile instead writes the attachment property directly with
        /// SetAttachmentProperty.
        /// </summary>
        public void ApplyMainProjectFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_MainProjectFilePropDef, TypeOfAttachment.Main);
        }

        public void SetAbsoluteMainProjectFile(string fullFileName)
        {
            SetAttachmentProperty(m_MainProjectFilePropDef, fullFileName, TypeOfAttachment.Main);
        }

        /// <summary>
        /// Always null, so callers reading this through the interface must handle a null array.
        /// </summary>
        public string[] MiscProjectFiles => null;

        #region Properties

        public QuadriSelection BoreHolesFromGOM
        {
            get => GetSelection(m_BoreHolesFromGOMPropDef);
            set => SetSelection(m_BoreHolesFromGOMPropDef, value);
        }

        #endregion

        public void ApplyMiscProjectFiles(string[] fullFileNames)
        {
        }

        public void ApplyMiscProjectFiles(string[] fullFileNames, string basePath)
        {
        }

        public void SetAbsoluteMiscProjectFiles(string[] fullFileNames)
        {
        }

        /// <summary>
        /// Holds the related task as an int through the single task relation helpers, backed by a
        /// TaskRelationStrongSingle definition.
        /// </summary>
        public int ConnectedGOMTask
        {
            get => GetSingleTaskRelationProperty(m_ConnectedGOMTaskPropDef);
            set => SetSingleTaskRelationProperty(m_ConnectedGOMTaskPropDef, value);
        }

        /// <summary>
        /// Returns 0.0 when no distance is stored, so an unset distance and an explicit zero read
        /// the same.
        /// </summary>
        public double DeltaDistance
        {
            get => GetDoubleProperty(m_DeltaDistanceTaskPropDef) ?? 0.0;
            set => SetDoubleProperty(m_DeltaDistanceTaskPropDef, value);
        }
    }
}
