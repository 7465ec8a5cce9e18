#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeSet: the plain (not spatial) attributes of a feature, read from its native
    /// attribute set by attribute type id or by position, made, and deleted.
    /// </summary>
    public partial class QuadriAttributeSet
    {
        /// <summary>
        /// Number of attributes that hold a value.
        /// </summary>
        public override int Count
        {
            get
            {
                EnsureNotDisposed();
                return GetAttributeTypeIds().Count;
            }
        }

        /// <summary>
        /// The attribute of <paramref name="attributeTypeId"/>, or null when the feature has none.
        /// </summary>
        public QuadriBaseAttribute GetAttribute(Int32 attributeTypeId)
        {
            QuadriBaseAttribute attribute;
            TryGetAttribute(attributeTypeId, out attribute);
            return attribute;
        }

        /// <summary>
        /// Finds the attribute of <paramref name="attributeTypeId"/>.
        /// </summary>
        public unsafe bool TryGetAttribute(Int32 attributeTypeId, out QuadriBaseAttribute attribute)
        {
            EnsureNotDisposed();
            attribute = FindQuadriAttribute(attributeTypeId);
            if (null == attribute)
            {
                if (!ContainsAttribute(attributeTypeId))
                {
                    return false;
                }
                NativeData.Current = attributeTypeId;
                attribute = CreateQuadriAttribute(NativeAttributeSet, attributeTypeId);
            }
            return true;
        }

        /// <summary>
        /// True when the feature holds the attribute of <paramref name="attributeTypeId"/>.
        /// </summary>
        public bool ContainsAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeTypeData attributeType;
            return data.Values.ContainsKey(attributeTypeId) && data.Types.TryGetValue(attributeTypeId, out attributeType) && !attributeType.IsSpatial;
        }

        /// <summary>
        /// Gives the feature the attribute of <paramref name="attributeTypeId"/>, with the empty value of its type.
        /// </summary>
        public unsafe QuadriBaseAttribute CreateNewAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeTypeData attributeType;
            if (!data.Types.TryGetValue(attributeTypeId, out attributeType) || attributeType.IsSpatial)
            {
                throw new QuadriModelException((uint)ErrorCode.InvalidAttribute, string.Format("Invalid attribute type id {0}", attributeTypeId));
            }
            if (data.Values.ContainsKey(attributeTypeId))
            {
                throw new InvalidOperationException(string.Format("The attribute {0} exists already", attributeTypeId));
            }

            data.Values[attributeTypeId] = EmptyValue(attributeType);
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
            data.Current = attributeTypeId;
            return CreateQuadriAttribute(NativeAttributeSet, attributeTypeId);
        }

        /// <summary>
        /// Removes the attribute of <paramref name="attributeTypeId"/> from the feature.
        /// </summary>
        public bool DeleteAttribute(Int32 attributeTypeId)
        {
            EnsureNotDisposed();
            if (!ContainsAttribute(attributeTypeId))
            {
                return false;
            }

            QuadriBaseAttribute attribute = FindQuadriAttribute(attributeTypeId);
            if (null != attribute)
            {
                m_Attributes.Remove(attributeTypeId);
                attribute.Dispose();
            }

            nvdb.AttributeSetData data = NativeData;
            data.Values.Remove(attributeTypeId);
            if (null != data.Feature)
            {
                data.Feature.IsDirty = true;
            }
            return true;
        }

        public override QuadriBaseAttribute GetAttributeAt(Int32 index)
        {
            EnsureNotDisposed();
            return GetAttribute(GetAttributeTypeIds()[index]);
        }

        private protected override unsafe void EnsureAttributeIsCurrentInSet(QuadriBaseAttribute sender, nvdb.AttributeSet** attributeSet)
        {
            *attributeSet = NativeAttributeSet;
        }

        /// <summary>
        /// The ids of the plain attributes the feature holds, in id order.
        /// </summary>
        private List<Int32> GetAttributeTypeIds()
        {
            nvdb.AttributeSetData data = NativeData;
            List<Int32> ids = new List<Int32>(data.Values.Count);
            foreach (Int32 id in data.Values.Keys)
            {
                nvdb.AttributeTypeData attributeType;
                if (data.Types.TryGetValue(id, out attributeType) && !attributeType.IsSpatial)
                {
                    ids.Add(id);
                }
            }
            return ids;
        }
    }
}
