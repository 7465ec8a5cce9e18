#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriAttributeList: the elements of a list attribute, by position, made at the end and deleted.
    /// </summary>
    public partial class QuadriAttributeList
    {
        /// <summary>
        /// Number of elements.
        /// </summary>
        public override int Count
        {
            get
            {
                EnsureNotDisposed();
                return NativeData.Values.Count;
            }
        }

        public override unsafe QuadriBaseAttribute GetAttributeAt(int index)
        {
            EnsureNotDisposed();
            if (index < 0 || index >= Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            QuadriBaseAttribute attribute = FindQuadriAttribute(index);
            if (null == attribute)
            {
                NativeData.Current = index;
                attribute = CreateQuadriAttribute(NativeAttributeSet, index);
            }
            return attribute;
        }

        /// <summary>
        /// Adds an element with the empty value of the element type at the end of the list.
        /// </summary>
        public unsafe QuadriBaseAttribute CreateNewAttribute()
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            nvdb.AttributeTypeData elementType = null;
            foreach (nvdb.AttributeTypeData type in nvdb.NativeStore.Get<SortedDictionary<int, nvdb.AttributeTypeData>>(NativeAttributeTypeSet).Values)
            {
                elementType = type;
                break;
            }

            int index = data.Values.Count;
            data.Types[index] = elementType;
            data.Values[index] = EmptyValue(elementType);
            data.Current = index;
            return CreateQuadriAttribute(NativeAttributeSet, index);
        }

        /// <summary>
        /// Removes the element at <paramref name="index"/>; the elements after it move one position down.
        /// </summary>
        public void DeleteAttributeAt(int index)
        {
            EnsureNotDisposed();
            nvdb.AttributeSetData data = NativeData;
            if (index < 0 || index >= data.Values.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // Positions change, so every element wrapper is dropped and made again when asked for.
            foreach (QuadriBaseAttribute attribute in m_AttributeIndices.Keys)
            {
                attribute.Dispose();
            }
            m_Attributes.Clear();
            m_AttributeIndices.Clear();

            int count = data.Values.Count;
            for (int i = index; i < count - 1; i++)
            {
                data.Values[i] = data.Values[i + 1];
            }
            data.Values.Remove(count - 1);
            data.Types.Remove(count - 1);
        }

        private protected override unsafe void EnsureAttributeIsCurrentInSet(QuadriBaseAttribute sender, nvdb.AttributeSet** attributeSet)
        {
            *attributeSet = NativeAttributeSet;
        }
    }
}
