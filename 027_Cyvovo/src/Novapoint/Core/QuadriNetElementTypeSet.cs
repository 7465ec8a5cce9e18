#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriNetElementTypeSet: the net element types of a project's type registry on the
    /// engine's net element type set, read by position or id.
    /// </summary>
    public partial class QuadriNetElementTypeSet
    {
        internal unsafe QuadriNetElementTypeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.NetElementTypeSet* netElementTypeSet)
            : base(quadriModel, project, objectPool, (nvdb.GenericSet*)netElementTypeSet)
        {
            m_NetElementTypeSet = netElementTypeSet;
            m_Items = new Dictionary<int, QuadriNetElementTypeItem>();
        }

        /// <summary>
        /// A set of <paramref name="netElementTypes"/> of <paramref name="project"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriNetElementTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, IEnumerable<nvdb.NetElementTypeData> netElementTypes)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            List<nvdb.NetElementTypeData> data = new List<nvdb.NetElementTypeData>(netElementTypes);
            return new QuadriNetElementTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.NetElementTypeSet>(objectPool, data));
        }

        /// <summary>
        /// The net element type at <paramref name="index"/>.
        /// </summary>
        public new QuadriNetElementTypeItem GetItem(int index)
        {
            List<nvdb.NetElementTypeData> data = NativeData;
            if (index < 0 || index >= data.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetWrapper(data[index].Id);
        }

        /// <summary>
        /// The net element type <paramref name="netElementTypeId"/> of the set, or null when the set does not hold it.
        /// </summary>
        public QuadriNetElementTypeItem GetItemFromID(int netElementTypeId)
        {
            return NativeData.Exists(type => type.Id == netElementTypeId) ? GetWrapper(netElementTypeId) : null;
        }

        private unsafe List<nvdb.NetElementTypeData> NativeData
        {
            get
            {
                EnsureNotDisposed();
                return nvdb.NativeStore.Get<List<nvdb.NetElementTypeData>>(m_NetElementTypeSet);
            }
        }

        private QuadriNetElementTypeItem GetWrapper(int netElementTypeId)
        {
            QuadriNetElementTypeItem item;
            if (!m_Items.TryGetValue(netElementTypeId, out item))
            {
                item = new QuadriNetElementTypeItem(Model, Project, netElementTypeId);
                item.m_QuadriNetElementTypeSet = this;
                m_Items.Add(netElementTypeId, item);
            }
            return item;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriNetElementTypeItem item in m_Items.Values)
                {
                    item.Dispose();
                }
                m_Items.Clear();
            }
            base.Dispose(disposing);
        }

        private unsafe nvdb.NetElementTypeSet* m_NetElementTypeSet;
        private readonly Dictionary<int, QuadriNetElementTypeItem> m_Items;
    }
}
