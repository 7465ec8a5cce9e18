#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The attribute types of a feature type (or the sub-attribute types of a struct attribute type), on the engine's
    /// attribute type set, in id order.
    /// </summary>
    public class QuadriAttributeTypeSet : QuadriBaseSet
    {
        internal unsafe QuadriAttributeTypeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.AttributeTypeSet* attributeTypeSet) :
            base(quadriModel, project, objectPool, (nvdb.GenericSet*)attributeTypeSet)
        {
            m_AttributeTypes = new Dictionary<Int32, QuadriAttributeType>();
        }

        /// <summary>
        /// A set of <paramref name="attributeTypes"/>, with a pool of its own.
        /// </summary>
        internal static unsafe QuadriAttributeTypeSet Create(QuadriModel quadriModel, QuadriProjectBase project, SortedDictionary<Int32, nvdb.AttributeTypeData> attributeTypes)
        {
            nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
            return new QuadriAttributeTypeSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.AttributeTypeSet>(objectPool, attributeTypes));
        }

        /// <summary>
        /// The attribute type at <paramref name="index"/>.
        /// </summary>
        public QuadriAttributeType this[Int32 index]
        {
            get
            {
                EnsureNotDisposed();
                int position = 0;
                foreach (Int32 id in NativeData.Keys)
                {
                    if (position++ == index)
                    {
                        return Find(id);
                    }
                }
                throw new ArgumentOutOfRangeException("index");
            }
        }

        /// <summary>
        /// The ids of the set's attribute types.
        /// </summary>
        public HashSet<Int32> ToIdList()
        {
            EnsureNotDisposed();
            return new HashSet<Int32>(NativeData.Keys);
        }

        /// <summary>
        /// The attribute type <paramref name="attributeTypeId"/>, or null when the set has none.
        /// </summary>
        public QuadriAttributeType Find(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            QuadriAttributeType attributeType;
            if (!m_AttributeTypes.TryGetValue(attributeTypeId, out attributeType))
            {
                nvdb.AttributeTypeData data;
                if (!NativeData.TryGetValue(attributeTypeId, out data))
                {
                    return null;
                }
                attributeType = new QuadriAttributeType(Model, Project, data);
                m_AttributeTypes.Add(attributeTypeId, attributeType);
            }
            return attributeType;
        }

        /// <summary>
        /// The number of attribute types in the set.
        /// </summary>
        public override int Count
        {
            get
            {
                EnsureNotDisposed();
                return NativeData.Count;
            }
        }

        private unsafe SortedDictionary<Int32, nvdb.AttributeTypeData> NativeData
        {
            get
            {
                return nvdb.NativeStore.Get<SortedDictionary<Int32, nvdb.AttributeTypeData>>(NativeSet);
            }
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && !IsDisposed())
            {
                foreach (QuadriAttributeType attributeType in m_AttributeTypes.Values)
                {
                    attributeType.Dispose();
                }
                m_AttributeTypes.Clear();
            }
            base.Dispose(disposing);
        }

        private readonly Dictionary<Int32, QuadriAttributeType> m_AttributeTypes;
    }
}
