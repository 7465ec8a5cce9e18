#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementItem: the net element as the project's database holds it, and whether it is in a
    /// query.
    /// </summary>
    public abstract partial class QuadriNetElementItem
    {
        /// <summary>
        /// The net element the set <paramref name="quadriNetElementSet"/> is reading.
        /// </summary>
        internal QuadriNetElementItem(QuadriNetElementSet quadriNetElementSet)
            : this(quadriNetElementSet.Model, quadriNetElementSet.Project, quadriNetElementSet.CurrentNetElementId)
        {
            m_QuadriNetElementSet = quadriNetElementSet;
        }

        /// <summary>
        /// Id of the net element's type.
        /// </summary>
        public int NetElementTypeId
        {
            get
            {
                if (m_netElementTypeId < 0)
                {
                    m_netElementTypeId = NativeNetElement.NetElementTypeId;
                }
                return m_netElementTypeId;
            }
        }

        /// <summary>
        /// The net element's guid: its id across models.
        /// </summary>
        public Guid UUID
        {
            get
            {
                return NativeNetElement.Guid;
            }
        }

        /// <summary>
        /// The net element's type.
        /// </summary>
        public QuadriNetElementTypeItem NetElementTypeItem
        {
            get
            {
                if (null == m_NetElementTypeItem)
                {
                    m_NetElementTypeItem = new QuadriNetElementTypeItem(Model, Project, NetElementTypeId);
                }
                return m_NetElementTypeItem;
            }
        }

        /// <summary>
        /// Whether the net element is a reference link or a node.
        /// </summary>
        public QuadriNetElementItemType NetElementType
        {
            get
            {
                return NativeNetElement.IsNode ? QuadriNetElementItemType.Node : QuadriNetElementItemType.Link;
            }
        }

        /// <summary>
        /// True when the net element was changed since the model was last saved.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return NativeNetElement.IsDirty;
            }
        }

        /// <summary>
        /// The state of the net element against the model server.
        /// </summary>
        public QuadriItemServerState NetElementState
        {
            get
            {
                if (NativeNetElement.IsReadOnly)
                {
                    return QuadriItemServerState.ReadOnly;
                }
                return NativeNetElement.IsDirty ? QuadriItemServerState.Modified : QuadriItemServerState.Normal;
            }
        }

        /// <summary>
        /// True when a reference link has fewer than two points.
        /// </summary>
        public bool IsIncomplete
        {
            get
            {
                nvdb.NetElementData netElement = NativeNetElement;
                return !netElement.IsNode && netElement.Points.Length < 2;
            }
        }

        /// <summary>
        /// True when no point of the net element lies inside the model's area of interest (when it has one).
        /// </summary>
        public bool IsOutside
        {
            get
            {
                Cyvovo.Core.Math.Polygon2D area = null == Model || null == Model.Information ? null : Model.Information.AreaOfInterest;
                if (null == area || area.Count < 3)
                {
                    return false;
                }
                foreach (double[] point in NativeNetElement.Points)
                {
                    if (area.IsPointInside(new Cyvovo.Core.Math.Point2D(point[0], point[1])))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The box around the net element's points, or null when it has none.
        /// </summary>
        public override Cyvovo.Core.Math.BoundingBox3D BoundingBox
        {
            get
            {
                Cyvovo.Core.Math.BoundingBox3D box = null;
                foreach (double[] point in NativeNetElement.Points)
                {
                    Cyvovo.Core.Math.Point3D p = new Cyvovo.Core.Math.Point3D(point[0], point[1], point.Length > 2 ? point[2] : 0.0);
                    Cyvovo.Core.Math.BoundingBox3D pointBox = new Cyvovo.Core.Math.BoundingBox3D(p, p);
                    box = null == box ? pointBox : box + pointBox;
                }
                return box;
            }
        }

        /// <summary>
        /// True when the net element is no version read from the model server: it was made in this model, whether
        /// or not it has been saved since.
        /// </summary>
        public bool IsNewOrLocallyNew
        {
            get
            {
                return !NativeNetElement.StartDate.HasValue;
            }
        }

        /// <summary>
        /// The features of the project with a locational attribute on this net element (a link, or a node).
        /// </summary>
        public QuadriFeatureSet GetAllFeatures()
        {
            return GetFeatures(null);
        }

        /// <summary>
        /// The features of the project with a locational attribute on this net element that are in the result of
        /// <paramref name="query"/> (all of them when it is null).
        /// </summary>
        public QuadriFeatureSet GetFeatures(QuadriFeatureQuery query)
        {
            int netElementId = NetElementId;
            System.Collections.Generic.List<nvdb.FeatureData> features = new System.Collections.Generic.List<nvdb.FeatureData>();
            foreach (nvdb.FeatureData feature in Project.NativeData.Features.Values)
            {
                if (QuadriLocationalAttributeSet.AnyOnNetElement(feature.LocationalAttributes, netElementId)
                    && (null == query || query.Matches(Project, feature)))
                {
                    features.Add(feature);
                }
            }
            return QuadriFeatureSet.Create(Model, Project, features);
        }

        /// <summary>
        /// The net element's flags from the model server, by name: "ReadOnly" (True when only the server may change it);
        /// read, also "New" (True for a net element new on the server) and "LocalNew" (True for one made here and not
        /// yet sent).
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Flags
        {
            get
            {
                System.Collections.Generic.Dictionary<string, string> flags = new System.Collections.Generic.Dictionary<string, string>();
                flags["ReadOnly"] = IsReadOnly.ToString();
                flags["New"] = (QuadriItemServerState.New == NetElementState).ToString();
                flags["LocalNew"] = (QuadriItemServerState.TempInserted == NetElementState).ToString();
                return flags;
            }
            set
            {
                string readOnly;
                if (value.TryGetValue("ReadOnly", out readOnly))
                {
                    NativeNetElement.IsReadOnly = bool.Parse(readOnly);
                }
            }
        }

        /// <summary>
        /// True when the net element is locked read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return NativeNetElement.IsReadOnly;
            }
        }

        /// <summary>
        /// The ports of the net element.
        /// </summary>
        public QuadriPortSet Ports
        {
            get
            {
                nvdb.NetElementData netElement = NativeNetElement;
                if (null == m_QuadriPortSet)
                {
                    m_QuadriPortSet = QuadriPortSet.Create(this, netElement.Ports);
                }
                return m_QuadriPortSet;
            }
        }

        /// <summary>
        /// Length of the net element in the plane (0 for a node).
        /// </summary>
        internal double Length2D
        {
            get
            {
                double[][] points = NativeNetElement.Points;
                double length = 0.0;
                for (int i = 1; i < points.Length; i++)
                {
                    double dx = points[i][0] - points[i - 1][0];
                    double dy = points[i][1] - points[i - 1][1];
                    length += Math.Sqrt(dx * dx + dy * dy);
                }
                return length;
            }
        }

        /// <summary>
        /// The net element connected to a port of this one, as a node or reference link of the project.
        /// </summary>
        internal QuadriNetElementItem GetNetElement(int netElementId)
        {
            nvdb.NetElementData netElement;
            if (null == Project || !Project.NativeData.NetElements.TryGetValue(netElementId, out netElement))
            {
                return null;
            }
            return netElement.IsNode ? (QuadriNetElementItem)new QuadriNetNode(Model, Project, netElementId) : new QuadriRefLink(Model, Project, netElementId);
        }

        /// <summary>
        /// True when a net element connected to a port of this one lies outside the model's area of interest.
        /// </summary>
        private protected bool AnyConnectedNetElementOutside()
        {
            foreach (nvdb.PortData port in NativeNetElement.Ports)
            {
                if (0 == port.ConnectedNetElementId)
                {
                    continue;
                }
                QuadriNetElementItem connected = GetNetElement(port.ConnectedNetElementId);
                if (null != connected && connected.IsOutside)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the net element from the project's database, and the connections of other net elements to its
        /// ports.
        /// </summary>
        private protected void DeleteNetElement()
        {
            nvdb.NetElementData netElement = NativeNetElement;
            foreach (nvdb.NetElementData other in Project.NativeData.NetElements.Values)
            {
                foreach (nvdb.PortData port in other.Ports)
                {
                    if (port.ConnectedNetElementId == netElement.Id)
                    {
                        port.ConnectedNetElementId = 0;
                        port.ConnectedPortNumber = 0;
                        other.IsDirty = true;
                    }
                }
            }
            Project.NativeData.NetElements.Remove(netElement.Id);
            Project.NativeData.DeletedNetElements[netElement.Id] = netElement;
            m_IsDeleted = true;
            if (null != Model)
            {
                Model.NotifyObjectRemoved(this, false);
            }
        }

        /// <summary>
        /// The net element as the project's database holds it.
        /// </summary>
        private protected nvdb.NetElementData NativeNetElement
        {
            get
            {
                EnsureNotDisposed();
                nvdb.NetElementData netElement;
                if (null == Project || !(Project.NativeData.NetElements.TryGetValue(m_NetElementId, out netElement)
                    || Project.NativeData.DeletedNetElements.TryGetValue(m_NetElementId, out netElement)))
                {
                    throw new InvalidOperationException(string.Format("Net element {0} is not in the model", m_NetElementId));
                }
                return netElement;
            }
        }

        /// <summary>
        /// The native net element set that holds this net element: its own set's, or a set of it alone.
        /// </summary>
        internal unsafe nvdb.NetElementSet* EnsureNativeNetElementSet()
        {
            EnsureNotDisposed();
            if (null == m_QuadriNetElementSet)
            {
                m_QuadriNetElementSet = QuadriNetElementSet.Create(Model, Project, new nvdb.NetElementData[] { NativeNetElement });
                m_OwnsNetElementSet = true;
            }
            return m_QuadriNetElementSet.NativeNetElementSet;
        }

        private unsafe bool IsInNetElementQuery(nvdb.NetElementSet* netElementSet, QuadriNetElementQuery query)
        {
            return null != query && query.Matches(NativeNetElement);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed() && m_OwnsNetElementSet && null != m_QuadriNetElementSet)
            {
                m_QuadriNetElementSet.Dispose();
            }
            if (disposing && null != m_QuadriPortSet)
            {
                m_QuadriPortSet.Dispose();
            }
            if (disposing && null != m_NetElementTypeItem)
            {
                m_NetElementTypeItem.Dispose();
            }
            m_QuadriNetElementSet = null;
            m_QuadriPortSet = null;
            m_NetElementTypeItem = null;
            base.Dispose(disposing);
        }

        private QuadriPortSet m_QuadriPortSet;
        private QuadriNetElementSet m_QuadriNetElementSet;
        private bool m_OwnsNetElementSet;
        private QuadriNetElementTypeItem m_NetElementTypeItem;
    }
}
