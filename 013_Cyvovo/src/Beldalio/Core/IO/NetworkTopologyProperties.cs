using System;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// The NetworkTopologyProperties class. Serialize and deserialize network topology task details.
    /// </summary>
    public class NetworkTopologyProperties : PropertiesBase
    {
        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.CONNECTNODES
        /// </summary>
        #region Properties
        private const string CONNECTNODES_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.CONNECTNODES";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.CONNECTNETWORKLEVEL
        /// </summary>
        private const string CONNECTNETWORKLEVEL_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.CONNECTNETWORKLEVEL";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.SEWNEWLINKS
        /// </summary>
        private const string SEWNEWLINKS_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.SEWNEWLINKS";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.MARKCLOSERNODE
        /// </summary>
        private const string MARKCLOSERNODE_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.MARKCLOSERNODE";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.CLOSERNODEDISTANCE
        /// </summary>
        private const string CLOSERNODEDISTANCE_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.CLOSERNODEDISTANCE";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.MARK
        /// </summary>
        private const string MARK_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.MARK";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.ADJUSTSNAP
        /// </summary>
        private const string ADJUSTSNAP_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.ADJUSTSNAP";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.SNAPDISTANCE
        /// </summary>
        private const string SNAPDISTANCE_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.SNAPDISTANCE";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.PORTSEARCHFACTOR
        /// </summary>
        private const string PORTSEARCHFACTOR_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.PORTSEARCHFACTOR";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.SNAPTOVERTEXONLY
        /// </summary>
        private const string SNAPTOVERTEXONLY_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.SNAPTOVERTEXONLY";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.RINGCURVESALLOWED
        /// </summary>
        private const string RINGCURVESALLOWED_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.RINGCURVESALLOWED";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.CHECKNODEPLACEMENT
        /// </summary>
        private const string CHECKNODEPLACEMENT_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.CHECKNODEPLACEMENT";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.NODEPLACEMENTTOLERANCE_PROPERTY
        /// </summary>
        private const string NODEPLACEMENTTOLERANCE_PROPERTY = "NETWORKTOPOLOGY.TOPOLOGYSETTINGS.NODEPLACEMENTTOLERANCE_PROPERTY";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.TESTFORZEROLENGTHLINEEXTENT
        /// </summary>
        private const string TESTFORZEROLENGTHLINEEXTENT = "NETWORKSETTINGS.TOPOLOGYSETTINGS.TESTFORZEROLENGTHLINEEXTENT";

        /// <summary>
        /// EEIOUpdateNetwork.TOPOLOGYSETTINGS.MININUMLINEEXTENTLENGTH
        /// </summary>
        private const string MININUMLINEEXTENTLENGTH = "NETWORKSETTINGS.TOPOLOGYSETTINGS.MININUMLINEEXTENTLENGTH";

        /// <summary>
        /// The connect nodes task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_ConnectNodesPropertyDefinition =
            new TaskPropertyDefinition(CONNECTNODES_PROPERTY, Resources.NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_CONNECTNODES_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The connect network level task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_ConnectNetworkLevelPropertyDefinition =
            new TaskPropertyDefinition(CONNECTNETWORKLEVEL_PROPERTY, Resources.NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_CONNECTNETWORKLEVEL_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The sew new links task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_SewNewLinksPropertyDefinition =
            new TaskPropertyDefinition(SEWNEWLINKS_PROPERTY, Resources.NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_SEWNEWLINKS_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The mark closer node task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_MarkCloserNodePropertyDefinition =
            new TaskPropertyDefinition(MARKCLOSERNODE_PROPERTY, Resources.NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_MARKCLOSERNODE_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The closer node distance task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_CloserNodeDistancePropertyDefinition =
            new TaskPropertyDefinition(CLOSERNODEDISTANCE_PROPERTY, Resources.NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_CLOSERNODEDISTANCE_PROPERTY_DESCRIPTION, TaskPropertyType.Double);

        /// <summary>
        /// The mark task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_MarkPropertyDefinition =
            new TaskPropertyDefinition(MARK_PROPERTY, Resources.NETWORKTOPOLOGY_MARK_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_MARK_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The adjust snap task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_AdjustSnapPropertyDefinition =
            new TaskPropertyDefinition(ADJUSTSNAP_PROPERTY, Resources.NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_ADJUSTSNAP_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The snap distance task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_SnapDistancePropertyDefinition =
            new TaskPropertyDefinition(SNAPDISTANCE_PROPERTY, Resources.NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_SNAPDISTANCE_PROPERTY_DESCRIPTION, TaskPropertyType.Double);

        /// <summary>
        /// The port search factor task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_PortSearchFactorPropertyDefinition =
            new TaskPropertyDefinition(PORTSEARCHFACTOR_PROPERTY, Resources.NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_PORTSEARCHFACTOR_PROPERTY_DESCRIPTION, TaskPropertyType.Integer);

        /// <summary>
        /// The snap to vertex only task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_SnapToVertexOnlyPropertyDefinition =
            new TaskPropertyDefinition(SNAPTOVERTEXONLY_PROPERTY, Resources.NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_SNAPTOVERTEXONLY_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The ring curves allowed task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_RingCurvesAllowedPropertyDefinition =
            new TaskPropertyDefinition(RINGCURVESALLOWED_PROPERTY, Resources.NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_RINGCURVESALLOWED_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The check node placement task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_CheckNodePlacementPropertyDefinition =
            new TaskPropertyDefinition(CHECKNODEPLACEMENT_PROPERTY, Resources.NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_CHECKNODEPLACEMENT_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// The node placement tolerance task property definition
        /// </summary>
        private readonly static TaskPropertyDefinition m_NodePlacementTolerancePropertyDefinition =
            new TaskPropertyDefinition(NODEPLACEMENTTOLERANCE_PROPERTY, Resources.NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_NODEPLACEMENTTOLERANCE_PROPERTY_DESCRIPTION, TaskPropertyType.Double);

        /// <summary>
        /// testForZeroLengthLineExtent;
        /// </summary>
        private readonly static TaskPropertyDefinition m_testForZeroLengthLineExtent =
            new TaskPropertyDefinition(TESTFORZEROLENGTHLINEEXTENT, Resources.NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_TESTFORZEROLENGTHLINEEXTENT_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean);

        /// <summary>
        /// minimumLineExtentLength
        /// </summary>
        private readonly static TaskPropertyDefinition m_mininumLineExtentLength =
            new TaskPropertyDefinition(MININUMLINEEXTENTLENGTH, Resources.NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_CAPTION, Resources.NETWORKTOPOLOGY_MININUMLINEEXTENTLENGTH_PROPERTY_DESCRIPTION, TaskPropertyType.Double);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkTopologyProperties"/> class.
        /// </summary>
        /// <param name="serializer">The serializer.</param>
        public NetworkTopologyProperties(TaskSerializerBase serializer)
            : base(serializer)
        {
        }

        /// <summary>
        /// Setups the property definitions.
        /// </summary>
        /// <param name="taskTypeDefinition">The task type definition.</param>
        /// <exception cref="System.ArgumentNullException">taskTypeDefinition</exception>
        internal static void SetupPropertyDefinitions(TaskTypeDefinition taskTypeDefinition)
        {
            // Fails fast on a null definition, before any property is added, so a null argument
            // never leaves a partly filled definition behind.
            if (taskTypeDefinition == null)
            {
                throw new ArgumentNullException("taskTypeDefinition");
            }

            // Registers the topology settings on the task type. A property read or written through
            // the serializer must be among these definitions. The order of these calls sets the
            // order in which the definitions are added.
            taskTypeDefinition.AddProperty(m_ConnectNodesPropertyDefinition);
            taskTypeDefinition.AddProperty(m_ConnectNetworkLevelPropertyDefinition);
            taskTypeDefinition.AddProperty(m_SewNewLinksPropertyDefinition);
            taskTypeDefinition.AddProperty(m_MarkCloserNodePropertyDefinition);
            taskTypeDefinition.AddProperty(m_CloserNodeDistancePropertyDefinition);
            taskTypeDefinition.AddProperty(m_MarkPropertyDefinition);
            taskTypeDefinition.AddProperty(m_AdjustSnapPropertyDefinition);
            taskTypeDefinition.AddProperty(m_SnapDistancePropertyDefinition);
            taskTypeDefinition.AddProperty(m_PortSearchFactorPropertyDefinition);
            taskTypeDefinition.AddProperty(m_SnapToVertexOnlyPropertyDefinition);
            taskTypeDefinition.AddProperty(m_RingCurvesAllowedPropertyDefinition);
            taskTypeDefinition.AddProperty(m_CheckNodePlacementPropertyDefinition);
            taskTypeDefinition.AddProperty(m_NodePlacementTolerancePropertyDefinition);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to connect nodes.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [connect nodes]; otherwise, <c>false</c>.
        /// </value>
        public bool ConnectNodes
        {
            // A null from the serializer means no value is stored for this task, so the getter
            // falls back to true. Once a value is set, the stored value always wins, even when it
            // equals the default.
            get { return Serializer.GetBooleanProperty(m_ConnectNodesPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_ConnectNodesPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to connect network level.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [connect network level]; otherwise, <c>false</c>.
        /// </value>
        public bool ConnectNetworkLevel
        {
            // Defaults to true when nothing is stored, like the other connection switches.
            get { return Serializer.GetBooleanProperty(m_ConnectNetworkLevelPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_ConnectNetworkLevelPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to sew new links.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sew new links]; otherwise, <c>false</c>.
        /// </value>
        public bool SewNewLinks
        {
            // Defaults to true when nothing is stored. Setting false stores an explicit false,
            // which is then read back instead of the default.
            get { return Serializer.GetBooleanProperty(m_SewNewLinksPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_SewNewLinksPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to mark closer node.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [mark closer node]; otherwise, <c>false</c>.
        /// </value>
        public bool MarkCloserNode
        {
            // Defaults to true when nothing is stored. This switch is paired with
            // CloserNodeDistance below.
            get { return Serializer.GetBooleanProperty(m_MarkCloserNodePropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_MarkCloserNodePropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the closer node distance.
        /// </summary>
        /// <value>
        /// The closer node distance.
        /// </value>
        public double CloserNodeDistance
        {
            // Defaults to 4.0 when nothing is stored. The value is returned unchecked, so a stored
            // zero or negative number reaches the caller unchanged.
            get { return Serializer.GetDoubleProperty(m_CloserNodeDistancePropertyDefinition) ?? 4.0; }
            set { Serializer.SetDoubleProperty(m_CloserNodeDistancePropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to mark.
        /// </summary>
        /// <value>
        ///   <c>true</c> if mark; otherwise, <c>false</c>.
        /// </value>
        public bool Mark
        {
            // Defaults to true when nothing is stored.
            get { return Serializer.GetBooleanProperty(m_MarkPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_MarkPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to adjust snap.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [adjust snap]; otherwise, <c>false</c>.
        /// </value>
        public bool AdjustSnap
        {
            // Defaults to true when nothing is stored. This switch is paired with SnapDistance
            // below.
            get { return Serializer.GetBooleanProperty(m_AdjustSnapPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_AdjustSnapPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the snap distance.
        /// </summary>
        /// <value>The snap distance.</value>
        public double SnapDistance
        {
            // Defaults to 12.0 when nothing is stored, three times the 4.0 closer-node default.
            // The value is passed through without range checks.
            get { return Serializer.GetDoubleProperty(m_SnapDistancePropertyDefinition) ?? 12.0; }
            set { Serializer.SetDoubleProperty(m_SnapDistancePropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the port search factor.
        /// </summary>
        /// <value>The port search factor.</value>
        public int PortSearchFactor
        {
            // Integer setting with a default of 10 when nothing is stored. It is kept as an int,
            // so fractional factors cannot be stored.
            get { return Serializer.GetIntegerProperty(m_PortSearchFactorPropertyDefinition) ?? 10; }
            set { Serializer.SetIntegerProperty(m_PortSearchFactorPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to snap to vertex only.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [snap to vertex only]; otherwise, <c>false</c>.
        /// </value>
        public bool SnapToVertexOnly
        {
            // Defaults to true when nothing is stored.
            get { return Serializer.GetBooleanProperty(m_SnapToVertexOnlyPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_SnapToVertexOnlyPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether ring curves are allowed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ring curves allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool RingCurvesAllowed
        {
            // This is the only boolean topology setting that defaults to false when nothing is
            // stored, so ring curves are off unless explicitly enabled.
            get { return Serializer.GetBooleanProperty(m_RingCurvesAllowedPropertyDefinition) ?? false; }
            set { Serializer.SetBooleanProperty(m_RingCurvesAllowedPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to check node placement.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [check node placement]; otherwise, <c>false</c>.
        /// </value>
        public bool CheckNodePlacement
        {
            // Defaults to true when nothing is stored. This switch is paired with
            // NodePlacementTolerance below.
            get { return Serializer.GetBooleanProperty(m_CheckNodePlacementPropertyDefinition) ?? true; }
            set { Serializer.SetBooleanProperty(m_CheckNodePlacementPropertyDefinition, value); }
        }

        /// <summary>
        /// Gets or sets the node placement tolerance.
        /// </summary>
        /// <value>
        /// The node placement tolerance.
        /// </value>
        public double NodePlacementTolerance
        {
            // Defaults to 0.002 when nothing is stored. That is far smaller than the snap and
            // closer-node distances, 12.0 and 4.0.
            get { return Serializer.GetDoubleProperty(m_NodePlacementTolerancePropertyDefinition) ?? 0.002; }
            set { Serializer.SetDoubleProperty(m_NodePlacementTolerancePropertyDefinition, value); }
        }
    }
}
