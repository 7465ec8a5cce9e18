/*
 * Exposes a list attribute's elements as a QuadriAttributeList. The list is built on first read
 * over the attribute's value, a dictionary from position to element value, and is cached until
 * disposal. Every element gets the list type's first subtype.
 */
#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriListAttribute: its elements, a list of their own on the list's value (the elements by
    /// position), all of the list type's one element type.
    /// </summary>
    public partial class QuadriListAttribute
    {
        /// <summary>
        /// The elements of the list.
        /// </summary>
        public unsafe QuadriAttributeList List
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_SubAttributes)
                {
                    // A value that is missing or is not a sorted dictionary is replaced by an
                    // empty one, which is stored as the attribute's value.
                    SortedDictionary<int, object> values = NativeValue as SortedDictionary<int, object>;
                    if (null == values)
                    {
                        values = new SortedDictionary<int, object>();
                        NativeValue = values;
                    }

                    SortedDictionary<int, nvdb.AttributeTypeData> elementTypes = NativeType.SubTypes;
                    SortedDictionary<int, nvdb.AttributeTypeData> types = new SortedDictionary<int, nvdb.AttributeTypeData>();
                    // Only the first subtype is used, because the break ends the outer loop after
                    // it. For example, positions 0, 1 and 2 with subtypes {7: T} give types {0: T,
                    // 1: T, 2: T}; with no subtypes, types stays empty.
                    foreach (nvdb.AttributeTypeData elementType in elementTypes.Values)
                    {
                        foreach (int index in values.Keys)
                        {
                            types[index] = elementType;
                        }
                        break;
                    }

                    // The element list gets a pool of its own, which holds its attribute set and
                    // its type set.
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    nvdb.AttributeSet* attributeSet = nvdb.ObjectPool.Allocate<nvdb.AttributeSet>(objectPool, new nvdb.AttributeSetData(values, types));
                    nvdb.AttributeTypeSet* attributeTypeSet = nvdb.ObjectPool.Allocate<nvdb.AttributeTypeSet>(objectPool, elementTypes);
                    m_SubAttributes = new QuadriAttributeList(Model, Project, objectPool, attributeSet, attributeTypeSet);
                }
                return m_SubAttributes;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_SubAttributes)
            {
                m_SubAttributes.Dispose();
                m_SubAttributes = null;
            }
            base.Dispose(disposing);
        }
    }
}
