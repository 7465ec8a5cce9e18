#nullable disable annotations

using System;
using System.Collections.Generic;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The query for the net elements of a model: all of them (SelectAll), the nodes (SelectNodes), the chosen
    /// instances, or those whose sections its reference link section shapes name.
    /// </summary>
    public class QuadriNetElementQuery : QuadriGeoBaseQuery
    {
        public QuadriNetElementQuery()
        {
            m_InstanceIds = new ChoosenIdSet();
        }

        public QuadriNetElementQuery(Guid modelId)
            : base(modelId)
        {
            m_InstanceIds = new ChoosenIdSet();
        }

        /// <summary>
        /// A query for exactly the net elements <paramref name="netElementIds"/> of <paramref name="modelId"/>.
        /// </summary>
        public static QuadriNetElementQuery CreateInstanceQuery(Guid modelId, IEnumerable<int> netElementIds)
        {
            QuadriNetElementQuery query = new QuadriNetElementQuery(modelId);
            query.m_InstanceIds.AddRange(netElementIds);
            return query;
        }

        /// <summary>
        /// A query for exactly <paramref name="netElements"/> (all of one model).
        /// </summary>
        public static QuadriNetElementQuery CreateInstanceQuery(IEnumerable<QuadriNetElementItem> netElements)
        {
            QuadriModel model = null;
            List<int> ids = new List<int>();
            foreach (QuadriNetElementItem netElement in netElements)
            {
                if (null == model)
                {
                    model = netElement.Model;
                }
                else if (netElement.Model != model)
                {
                    throw new ArgumentException("All net elements must come from same model", "netElements");
                }
                ids.Add(netElement.NetElementId);
            }
            return CreateInstanceQuery(null == model ? Guid.Empty : model.ModelId, ids);
        }

        /// <summary>
        /// True when the query takes the nodes too.
        /// </summary>
        public bool SelectNodes
        {
            get
            {
                return m_SelectNodes;
            }
            set
            {
                if (value != m_SelectNodes)
                {
                    m_SelectNodes = value;
                    NotifyChange();
                }
            }
        }

        /// <summary>
        /// The net elements the query picks one by one.
        /// </summary>
        public ChoosenIdSet InstanceIds
        {
            get
            {
                return m_InstanceIds;
            }
        }

        /// <summary>
        /// Makes the query select where <paramref name="source"/> selects: all or not, all locations or not, and the
        /// same area shapes (its geo selection).
        /// </summary>
        public void Assign(QuadriGeoBaseQuery source)
        {
            BeginUpdate();
            try
            {
                SelectAll = source.SelectAll;
                SelectAllLocations = source.SelectAllLocations;
                LocationShapes.Clear();
                foreach (QuadriLocationShapeBase shape in source.LocationShapes)
                {
                    LocationShapes.Add(shape.Clone());
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Ids of the net elements whose sections the query's reference link section shapes name.
        /// </summary>
        public List<int> GetNetElementInstancesFromRefLinkSections()
        {
            List<int> ids = new List<int>();
            foreach (QuadriLocationShapeBase shape in LocationShapes)
            {
                QuadriLocationRefLinkSection section = shape as QuadriLocationRefLinkSection;
                if (null != section && !ids.Contains(section.NetElementId))
                {
                    ids.Add(section.NetElementId);
                }
            }
            return ids;
        }

        /// <summary>
        /// True when <paramref name="netElement"/> is in the query's result.
        /// </summary>
        internal bool Matches(nvdb.NetElementData netElement)
        {
            EnsureNotDisposed();
            if (netElement.IsNode && !m_SelectNodes && !m_InstanceIds.Contains(netElement.Id))
            {
                return false;
            }
            return SelectAll || m_InstanceIds.Contains(netElement.Id) || GetNetElementInstancesFromRefLinkSections().Contains(netElement.Id);
        }

        /// <summary>
        /// Brings the query in line with what it was made from; the instances it holds are its own, so there is
        /// nothing to read again.
        /// </summary>
        private protected void UpdateManaged()
        {
            EnsureNotDisposed();
        }

        public override IQuery Clone()
        {
            QuadriNetElementQuery clone = CreateInstanceQuery(ModelId, m_InstanceIds);
            clone.SelectAll = SelectAll;
            clone.SelectAllLocations = SelectAllLocations;
            clone.m_SelectNodes = m_SelectNodes;
            foreach (QuadriLocationShapeBase shape in LocationShapes)
            {
                clone.LocationShapes.Add(shape.Clone());
            }
            return clone;
        }

        private readonly ChoosenIdSet m_InstanceIds;
        private bool m_SelectNodes;
    }
}
