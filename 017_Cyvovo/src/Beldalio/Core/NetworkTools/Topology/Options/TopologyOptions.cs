/*
 * Holds the settings that steer topology building, validation and editing as plain fields behind
 * unchecked get/set properties. The constructor and Reset set the defaults, and Assign copies
 * every value from another instance. No setter checks its value, so any range rule has to be
 * enforced by callers. The settings control in the next file clamps snap distance, for example.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.Topology.Options
{
    public class TopologyOptions
    {
        public TopologyOptions()
        {
            Reset();
        }

        /// <summary>
        /// Puts all sixteen values back to their defaults, and the constructor relies on it for
        /// initial state. A new field must be added here and in Assign, or it will start at its
        /// type default and will not be copied.
        /// </summary>
        public void Reset()
        {
            m_ConnectNodes = false;
            m_ConnectNetworkLevel = false;
            m_SewNewLinks = false;
            m_MarkCloserNode = false;
            m_CloserNodeDistance = 4d;
            m_Mark = false;
            m_AdjustSnap = false;
            // The default snap distance is not a constant. It is read from the network edition
            // helper each time Reset runs.
            m_SnapDistance = Network.OsgEditionHelper.GetRecommendIntersectionDistance();
            m_PortSearchFactor = 10;
            m_SnapToVertexOnly = true;
            m_RingCurvesAllowed = false;
            m_CheckNodePlacement = true;
            m_NodePlacementTolerance = 0.002;
            m_CreateNodesBetweenRefLinkParts = false;
            // The two auto-properties are reset here alongside the backing fields, so this and
            // Assign are the only places listing every value.
            TestForZeroLengthLineExtent = true;
            MininumLineExtentLength = 0.1;
        }

        public bool TestForZeroLengthLineExtent { get; set; }

        public double MininumLineExtentLength { get; set; }

        /// <summary>
        /// Copies the fourteen backing fields and the two auto-properties from other. Afterwards
        /// the two instances share nothing, so later edits to other do not show here. A null other
        /// throws NullReferenceException at the first line, and any field left out would keep its
        /// previous value here.
        /// </summary>
        public void Assign(TopologyOptions other)
        {
            m_ConnectNodes = other.m_ConnectNodes;
            m_ConnectNetworkLevel = other.m_ConnectNetworkLevel;
            m_SewNewLinks = other.m_SewNewLinks;
            m_MarkCloserNode = other.m_MarkCloserNode;
            m_CloserNodeDistance = other.m_CloserNodeDistance;
            m_Mark = other.m_Mark;
            m_AdjustSnap = other.m_AdjustSnap;
            m_SnapDistance = other.m_SnapDistance;
            m_PortSearchFactor = other.m_PortSearchFactor;
            m_SnapToVertexOnly = other.m_SnapToVertexOnly;
            m_RingCurvesAllowed = other.m_RingCurvesAllowed;
            m_CheckNodePlacement = other.m_CheckNodePlacement;
            m_NodePlacementTolerance = other.m_NodePlacementTolerance;
            m_CreateNodesBetweenRefLinkParts = other.m_CreateNodesBetweenRefLinkParts;

            TestForZeroLengthLineExtent = other.TestForZeroLengthLineExtent;
            MininumLineExtentLength = other.MininumLineExtentLength;
        }

        public bool ConnectNodes
        {
            get => m_ConnectNodes;

            set => m_ConnectNodes = value;
        }

        public bool ConnectNetworkLevel
        {
            get => m_ConnectNetworkLevel;

            set => m_ConnectNetworkLevel = value;
        }

        public bool SewNewLinks
        {
            get => m_SewNewLinks;

            set => m_SewNewLinks = value;
        }

        public bool MarkCloserNode
        {
            get => m_MarkCloserNode;

            set => m_MarkCloserNode = value;
        }

        /// <summary>
        /// Stored as given, and nothing here rejects zero or negative distances.
        /// </summary>
        public double CloserNodeDistance
        {
            get => m_CloserNodeDistance;

            set => m_CloserNodeDistance = value;
        }

        public bool Mark
        {
            get => m_Mark;

            set => m_Mark = value;
        }

        public bool AdjustSnap
        {
            get => m_AdjustSnap;

            set => m_AdjustSnap = value;
        }

        /// <summary>
        /// Unchecked here. The settings control raises any value below 2 up to 2 before storing it,
        /// so 0.5 becomes 2.
        /// </summary>
        public double SnapDistance
        {
            get => m_SnapDistance;

            set => m_SnapDistance = value;
        }

        /// <summary>
        /// Integer factor with default 10, kept without range checks.
        /// </summary>
        public int PortSearchFactor
        {
            get => m_PortSearchFactor;

            set => m_PortSearchFactor = value;
        }

        public bool SnapToVertexOnly
        {
            get => m_SnapToVertexOnly;

            set => m_SnapToVertexOnly = value;
        }

        public bool RingCurvesAllowed
        {
            get => m_RingCurvesAllowed;

            set => m_RingCurvesAllowed = value;
        }

        public bool CheckNodePlacement
        {
            get => m_CheckNodePlacement;

            set => m_CheckNodePlacement = value;
        }

        /// <summary>
        /// Default 0.002, stored without checks. The settings control writes it only when its text
        /// parses as a double.
        /// </summary>
        public double NodePlacementTolerance
        {
            get => m_NodePlacementTolerance;

            set => m_NodePlacementTolerance = value;
        }

        public bool CreateNodesBetweenRefLinkParts
        {
            get => m_CreateNodesBetweenRefLinkParts;

            set => m_CreateNodesBetweenRefLinkParts = value;
        }

        private bool m_ConnectNodes;

        private bool m_ConnectNetworkLevel;

        private bool m_SewNewLinks;

        private bool m_MarkCloserNode;

        private double m_CloserNodeDistance;

        private bool m_Mark;

        private bool m_AdjustSnap;

        private double m_SnapDistance;

        private int m_PortSearchFactor;

        private bool m_SnapToVertexOnly;

        private bool m_RingCurvesAllowed;

        private bool m_CheckNodePlacement;

        private double m_NodePlacementTolerance;

        private bool m_CreateNodesBetweenRefLinkParts;
    }
}
