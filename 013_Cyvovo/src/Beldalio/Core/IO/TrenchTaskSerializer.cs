using System;
using System.Collections.ObjectModel;

using Cyvovo.Core.UI.Utils;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// A class to serialize and deserialize the Trench task 
    /// </summary>
    public class TrenchTaskSerializer : AlignmentBasedTaskSerializerBase, IMedium
    {
        /// <summary>
        /// The xml tag matching the TrenchTaskSerializer class
        /// </summary>
        public const string TAG = "TrenchDesign";

        // ReSharper disable once InconsistentNaming
        private static readonly TaskPropertyDefinition m_ConnectedRoadTasksPropDef = new TaskPropertyDefinition("CONNECTEDROAD TASKS", Resources.CONNECTEDROADTASKS_PROPERTY_CAPTION, Resources.CONNECTEDROADTASKS_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrong, true);

        /// <summary>
        /// Property defintiion of the task Medium
        /// </summary>
        private static readonly TaskPropertyDefinition m_Medium =
            new TaskPropertyDefinition("MEDIUM", Resources.MEDIUM_PROPERTY_CAPTION,
                Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, true);

        /// <summary>
        /// Property defintiion of the task Medium
        /// </summary>
        private static readonly TaskPropertyDefinition m_MediumText =
            new TaskPropertyDefinition("MEDIUMTEXT", Resources.MEDIUM_PROPERTY_CAPTION,
                Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String, true);

        /// <summary>
        /// Property containing the current version.
        /// </summary>
        private static readonly Version m_CurrentVersion = new Version(2, 0);

        /// <summary>
        /// Initializes a new instance of the TrenchTaskSerializer class.
        /// </summary>
        public TrenchTaskSerializer() : base(SetupDefinition())
{
        }
        

        /// <summary>
        /// Gets or sets the TaskId of the connected Road tasks.
        /// </summary>
        public ReadOnlyCollection<int> ConnectedRoadTaskDefinitionIds
        {
            get
            {
                // Returns the ids of linked road tasks as a read-only collection; change the links
                // by assigning a new collection.
                return GetTaskRelationsProperty(m_ConnectedRoadTasksPropDef);
            }
            set
            {
                SetTaskRelationsProperty(m_ConnectedRoadTasksPropDef, value);
            }
        }

        public int Medium
        {
            get
            {
                var medium = GetIntegerProperty(m_Medium);
                // A missing stored medium reads as 0.
                return medium == null ? 0 : medium.Value;
            }
            set
            {
                SetIntegerProperty(m_Medium, value);
            }
        }

        public string MediumText
        {
            get
            {
                var mediumText = GetStringProperty(m_MediumText);
                // A missing medium text reads as an empty string.
                return mediumText ?? "";
            }
            set
            {
                SetStringProperty(m_MediumText, value);
            }
        }

        /// <summary>
        /// Setup the task definition.
        /// </summary>
        /// <returns>created TaskTypeDefinition</returns>
        private static TaskTypeDefinition SetupDefinition()
        {            
            // The definition holds only the road links and the two medium properties; stores under
            // these keys are tied to version 2.0.
            return new TaskTypeDefinition(TAG, Resources.TrenchTaskSerializer_NAME, Resources.TrenchTaskSerializer_DESCRIPTION, ConfigurationResources.TaskType_Trench_16,
                new[] { m_ConnectedRoadTasksPropDef, m_Medium, m_MediumText }, null, false, m_CurrentVersion);
        }
    }
}
