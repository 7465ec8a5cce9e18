/*
 * Describes the Schematics task type at version 1.10 with seven properties: a strong single
 * relation to a reference alignment task, GUID strings for that task and for a submodel, start and
 * end chainage, a list of track numbers and a list of alignment task GUIDs. The definition is
 * built by the static SetupDefinition and passed to the base constructor, while the
 * InitializeDefinition override only throws. Each public property reads and writes through a typed
 * base accessor keyed by one of the static definitions, converting a Guid to text and back and
 * turning a missing chainage into 0.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    public class SchematicsTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "Schematics";
        /// <summary>
        /// Backs ReferenceAlignmentTaskId, which stores and returns the related task as an int
        /// through the base single-relation accessors.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentTaskIdPropDef = new TaskPropertyDefinition("ReferenceAlignmentTask", Resources.Schematics_ReferenceAlignmentId_PROPERTY_CAPTION, Resources.Schematics_ReferenceAlignmentId_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);
        private static readonly TaskPropertyDefinition m_SubModelGuid = new TaskPropertyDefinition("SubModelGuid", Resources.Schematics_Submodel_Guid_PROPERTY_CAPTION, Resources.Schematics_Submodel_Guid_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        /// <summary>
        /// The reference task's GUID is kept as text in a String property, and the
        /// ReferenceAlignmentTaskGuid accessor converts it in both directions.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ReferenceAlignmentTaskGuidPropDef = new TaskPropertyDefinition("ReferenceAlignmentTaskGuid", Resources.Schematics_ReferenceAlignmentGuid_PROPERTY_CAPTION, Resources.Schematics_ReferenceAlignmentGuid_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);
        private static readonly TaskPropertyDefinition m_StartChainagePropDef = new TaskPropertyDefinition("StartChainage", Resources.Schematics_StartChainage_PROPERTY_CAPTION, Resources.Schematics_StartChainage_PROPERTY_DESCRIPTION, TaskPropertyType.Double);
        private static readonly TaskPropertyDefinition m_EndChainagePropDef = new TaskPropertyDefinition("EndChainage", Resources.Schematics_EndChainage_PROPERTY_CAPTION, Resources.Schematics_EndChainage_PROPERTY_DESCRIPTION, TaskPropertyType.Double);
        private static readonly TaskPropertyDefinition m_TrackNumberList = new TaskPropertyDefinition("TrackNumberList", Resources.Schematics_TrackNumberList_PROPERTY_CAPTION, Resources.Schematics_TrackNumberList_PROPERTY_DESCRIPTION, TaskPropertyType.IntegerList, true);
        private static readonly TaskPropertyDefinition m_AlignmentTaskGuidList = new TaskPropertyDefinition("AlignmentTaskGuidList", Resources.Schematics_AlignmentTaskGuidList_PROPERTY_CAPTION, Resources.Schematics_AlignmentTaskGuidList_PROPERTY_DESCRIPTION, TaskPropertyType.StringList, true);

        public SchematicsTaskSerializer() : base(SetupDefinition()) { }

        public int ReferenceAlignmentTaskId
        {
            set { base.SetSingleTaskRelationProperty(m_ReferenceAlignmentTaskIdPropDef, value); }
            get { return base.GetSingleTaskRelationProperty(m_ReferenceAlignmentTaskIdPropDef); }
        }
        public System.Guid ReferenceAlignmentTaskGuid
        {
            set
            {
                // Guid.ToString() writes the hyphenated 32-digit form, which the Guid(string)
                // constructor in the getter parses back.
                string valueString = value.ToString();
                base.SetStringProperty(m_ReferenceAlignmentTaskGuidPropDef, valueString);
            }

            get
            {
                var valueString = base.GetStringProperty(m_ReferenceAlignmentTaskGuidPropDef);
                // A null or empty stored string yields Guid.Empty, while a non-empty string that
                // is not a GUID makes the constructor throw FormatException.
                if (!string.IsNullOrEmpty(valueString))
                {
                    return new System.Guid(valueString);
                }

                return System.Guid.Empty;
            }
        }

        public string SubModelGuid
        {
            set
            {
                // On a string, ToString returns the same text; a null value throws
                // NullReferenceException before anything is stored.
                string valueString = value.ToString();
                base.SetStringProperty(m_SubModelGuid, valueString);
            }

            get
            {
                return base.GetStringProperty(m_SubModelGuid);
            }
        }

        public double StartChainage
        {
            set { base.SetDoubleProperty(m_StartChainagePropDef, value); }
            get
            {
                // An unset chainage reads as 0, so it cannot be told apart from a chainage stored
                // as 0.
                double? start = base.GetDoubleProperty(m_StartChainagePropDef);
                return !start.HasValue ? 0 : start.Value;
            }
        }

        public double EndChainage
        {
            set { base.SetDoubleProperty(m_EndChainagePropDef, value); }
            get
            {
                // Same default as StartChainage: a missing end chainage reads as 0.
                double? end = base.GetDoubleProperty(m_EndChainagePropDef);
                return !end.HasValue ? 0 : end.Value;
            }
        }

        public List<int> TrackNumberList
        {
            set { base.SetIntegerListProperty(m_TrackNumberList, value); }
            get { return base.GetIntegerListProperty(m_TrackNumberList); }
        }

        public List<string> AlignmentTaskGuidList
        {
            set { base.SetStringListProperty(m_AlignmentTaskGuidList, value); }
            get { return base.GetStringListProperty(m_AlignmentTaskGuidList); }
        }

        /// <summary>
        /// The TaskDefinition is a static definition class that defines the type of task and with a set of properties. 
        /// Creation of this definition should be lightweight.
        /// </summary>
        protected override TaskTypeDefinition InitializeDefinition()
        {
            // The definition reaches the base class through the constructor, so any call to this
            // override ends in InvalidOperationException.
            throw new System.InvalidOperationException("InitializeDefinition should not be called on this class.");
        }

        /// <summary>
        /// The TaskDefinition is a static definition class that defines the type of task and with a set of properties. 
        /// Creation of this definition should be lightweight.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The property array lists all seven static definitions. The icon here is a prebuilt
            // 16x16 resource rather than one converted from SVG, and the trailing arguments set
            // the type's version to 1.10.
            return new TaskTypeDefinition(
                TAG,
                Resources.SchematicsTaskSerializer_NAME,
                Resources.SchematicsTaskSerializer_DESCRIPTION,
                ConfigurationResources.TaskType_QuantityTakeoff_16, // The icon, 16x16 pixels
                new[] { m_ReferenceAlignmentTaskIdPropDef, m_ReferenceAlignmentTaskGuidPropDef, m_SubModelGuid, m_StartChainagePropDef, m_EndChainagePropDef, m_TrackNumberList, m_AlignmentTaskGuidList },
                null,
                false,
                new System.Version(1, 10)
            );
        }
    }
}
