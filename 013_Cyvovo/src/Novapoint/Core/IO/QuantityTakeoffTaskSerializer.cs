using System;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.UnitTransformationWrapper;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Serializer for Quantity Take-off tasks.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No reasonable way to reduce this further.")]
    public class QuantityTakeoffTaskSerializer : AttachedProjectFileTaskSerializerBase
    {
        /// <summary>Type tag for serialization</summary>
        public const string TAG = "QuantityTakeoff";

        #region Private static fields

        /// <summary>The task property definition for the Volume to Display selections of the task</summary>
        private static readonly TaskPropertyDefinition m_QuantityTakeoffTaskPropDef
            = new TaskPropertyDefinition("QuantityTakeoffTaskSelection", "Resources.QUANTITYTAKEOFFINPUTTASKID_PROPERTY_CAPTION",
                "Resources.QUANTITYTAKEOFFINPUTTASKID_PROPERTY_DESCRIPTION", TaskPropertyType.NormalInputQuery, true);

        /// <summary>The task property alignment task relation for the Alignment for the volume design</summary>
        private static readonly TaskPropertyDefinition m_AlignmentTaskIdPropDef
            = new TaskPropertyDefinition("AlignmentTaskId", Properties.Resources.QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_CAPTION,
                Properties.Resources.QUANTITYTAKEOFFALIGNMENTTASKID_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);

        /// <summary>The task property definition for the Use Segmentation selection for the task</summary>
        private static readonly TaskPropertyDefinition m_DoUseSegmantationPropDef
            = new TaskPropertyDefinition("SegmentationDoUse", Properties.Resources.VOLUMEDOUSESEGMANTATION_PROPERTY_CAPTION,
                Properties.Resources.VOLUMEDOUSESEGMANTATION_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, true);

        /// <summary>The task property definition for the start station for the segmentation</summary>
        private static readonly TaskPropertyDefinition m_StartChainagePropDef
            = new TaskPropertyDefinition("StartChainage", Properties.Resources.VOLUMESEGMANTATIONFROMSTATION_PROPERTY_CAPTION,
                Properties.Resources.VOLUMESEGMANTATIONFROMSTATION_PROPERTY_DESCRIPTION, MeasurementType.SI_Measurement, true, true);

        /// <summary>The task property definition for the end station for the segmentation</summary>
        private static readonly TaskPropertyDefinition m_EndChainagePropDef
            = new TaskPropertyDefinition("EndChainage", Properties.Resources.VOLUMESEGMANTATIONTOSTATION_PROPERTY_CAPTION,
                Properties.Resources.VOLUMESEGMANTATIONTOSTATION_PROPERTY_DESCRIPTION, MeasurementType.SI_Measurement, true, true);

        /// <summary>The task property definition for the step size for the segmentation</summary>
        private static readonly TaskPropertyDefinition m_SegmentationStepPropDef
            = new TaskPropertyDefinition("SegmentationStep", Properties.Resources.VOLUMESEGMANTATIONSTEP_PROPERTY_CAPTION,
                Properties.Resources.VOLUMESEGMANTATIONSTEP_PROPERTY_DESCRIPTION, MeasurementType.SI_Measurement, true, true);

        /// <summary>The task property definition for the FullLength segmentation option</summary>
        private static readonly TaskPropertyDefinition m_SegmentationFullLengthPropDef
            = new TaskPropertyDefinition("FullChainageLength", Properties.Resources.RoadDesignTool_FullExtension_PROPERTY_CAPTION,
                Properties.Resources.RoadDesignTool_FullExtension_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, true);

        #endregion

        /// <summary>
        /// Default constructor for QuantityTakeoffTaskSerializer
        /// </summary>
        public QuantityTakeoffTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>The selection for the Quantity Take-off Task Input.</summary>
        public QuadriSelection QuantityTakeoffTaskSelection
        {
            // Stored as a selection property; the value goes straight through to the task storage.
            get => GetSelection(m_QuantityTakeoffTaskPropDef);
            set => SetSelection(m_QuantityTakeoffTaskPropDef, value);
        }

        /// <summary>The alignment task ID for the quantity takeoff, this must be a Monotrack.</summary>
        public int AlignmentTaskId
        {
            // A task relation that holds a single task id.
            get => GetSingleTaskRelationProperty(m_AlignmentTaskIdPropDef);
            set => SetSingleTaskRelationProperty(m_AlignmentTaskIdPropDef, value);
        }

        /// <summary>Whether or not to use Segmentation, if false the start and end station are not used and the volume is not segmented</summary>
        public bool DoUseSegmantation
        {
            // A missing value reads as false, so segmentation is off unless it was stored
            // explicitly.
            get => GetBooleanProperty(m_DoUseSegmantationPropDef) ?? false;
            set => SetBooleanProperty(m_DoUseSegmantationPropDef, value);
        }

        /// <summary>The Start Chainage to use for the Segmentation, if Segmantaion is enabled</summary>
        public double StartChainage
        {
            // A missing start chainage reads as 0, which cannot be told apart from a stored 0.
            get => GetDoubleProperty(m_StartChainagePropDef) ?? 0;
            set => SetDoubleProperty(m_StartChainagePropDef, value);
        }

        /// <summary>The End Chainage to use for the Segmentation, if Segmantaion is enabled</summary>
        public double EndChainage
        {
            // A missing end chainage also reads as 0, so a range read back with nothing stored
            // runs from 0 to 0.
            get => GetDoubleProperty(m_EndChainagePropDef) ?? 0;
            set => SetDoubleProperty(m_EndChainagePropDef, value);
        }

        /// <summary>Describes if the segmentation will be the full lenght if True, othervise the SegmentationStart and SegmentationEnd are used.</summary>
        public bool SegmentationFullLength
        {
            // A missing value reads as false, so the start and end chainage apply unless full
            // length was stored.
            get => GetBooleanProperty(m_SegmentationFullLengthPropDef) ?? false;
            set => SetBooleanProperty(m_SegmentationFullLengthPropDef, value);
        }

        /// <summary>The step size (lenght between analyzed chainage) to use for the Segmentation, if Segmantaion is enabled</summary>
        public double SegmentationStep
        {
            // A missing step reads as 0, so callers that divide a length by the step need a stored
            // positive value.
            get => GetDoubleProperty(m_SegmentationStepPropDef) ?? 0;
            set => SetDoubleProperty(m_SegmentationStepPropDef, value);
        }

        /// <summary>
        /// The list order sets the order the properties are registered in; the step comes after the
        /// full-length flag.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Both chainages and the step are measurement properties in SI units, so values are
            // stored in metres and not in display units.
            TaskPropertyDefinition[] properties = {
            m_QuantityTakeoffTaskPropDef,
            m_AlignmentTaskIdPropDef,
            m_DoUseSegmantationPropDef,
            m_StartChainagePropDef,
            m_EndChainagePropDef,
            m_SegmentationFullLengthPropDef,
            m_SegmentationStepPropDef
            };

            // Return the task definition that we want to be registered
            return new TaskTypeDefinition(
                TAG,
                Properties.Resources.QuantityTakeoffTaskSerializer_NAME, Properties.Resources.QuantityTakeoffTaskSerializer_DESCRIPTION,
                ConfigurationResources.TaskType_QuantityTakeoff_16, properties);
        }
    }
}
