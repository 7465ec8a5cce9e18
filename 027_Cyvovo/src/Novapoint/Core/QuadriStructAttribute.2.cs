/*
 * Builds the struct's sub-attributes on first access and caches them. It reads the struct's value
 * as a SortedDictionary keyed by int, and stores an empty one when the value is missing. It then
 * allocates a native attribute set and type set in a new object pool, typed by the struct type's
 * SubTypes. Dispose releases the cached set.
 */
#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriStructAttribute: its sub-attributes, a set of their own on the struct's value.
    /// </summary>
    public partial class QuadriStructAttribute
    {
        /// <summary>
        /// The sub-attributes of the struct.
        /// </summary>
        public unsafe QuadriAttributeSet SubAttributes
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_SubAttributes)
                {
                    // The as cast gives null both for a missing value and for a value of another
                    // type; either way a new empty dictionary replaces it.
                    SortedDictionary<int, object> values = NativeValue as SortedDictionary<int, object>;
                    if (null == values)
                    {
                        values = new SortedDictionary<int, object>();
                        NativeValue = values;
                    }

                    nvdb.AttributeTypeData structType = NativeType;
                    // Each struct gets a pool of its own, handed with both native sets to
                    // QuadriAttributeSet, which Dispose below disposes.
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    nvdb.AttributeSetData data = new nvdb.AttributeSetData(values, structType.SubTypes);
                    nvdb.AttributeSet* attributeSet = nvdb.ObjectPool.Allocate<nvdb.AttributeSet>(objectPool, data);
                    nvdb.AttributeTypeSet* attributeTypeSet = nvdb.ObjectPool.Allocate<nvdb.AttributeTypeSet>(objectPool, structType.SubTypes);
                    m_SubAttributes = new QuadriAttributeSet(Model, Project, objectPool, attributeSet, attributeTypeSet);
                }
                return m_SubAttributes;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal disposes the cached set; clearing the field makes a second
            // Dispose skip it.
            if (disposing && null != m_SubAttributes)
            {
                m_SubAttributes.Dispose();
                m_SubAttributes = null;
            }
            base.Dispose(disposing);
        }
    }
}
