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
        /// The net element as the project's database holds it.
        /// </summary>
        private protected nvdb.NetElementData NativeNetElement
        {
            get
            {
                EnsureNotDisposed();
                nvdb.NetElementData netElement;
                if (null == Project || !Project.NativeData.NetElements.TryGetValue(m_NetElementId, out netElement))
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
            m_QuadriNetElementSet = null;
            base.Dispose(disposing);
        }

        private QuadriNetElementSet m_QuadriNetElementSet;
        private bool m_OwnsNetElementSet;
    }
}
