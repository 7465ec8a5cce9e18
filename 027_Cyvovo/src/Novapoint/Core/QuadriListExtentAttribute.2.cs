/*
 * Exposes a list extent attribute's extents as a QuadriLocationalAttributeList, built on first
 * read from the attribute's items. The list counts as locked only when every extent in it is
 * locked.
 */
#nullable disable annotations

using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriListExtentAttribute: the extents the list holds.
    /// </summary>
    public partial class QuadriListExtentAttribute
    {
        /// <summary>
        /// The extents of the list.
        /// </summary>
        public QuadriLocationalAttributeList List
        {
            get
            {
                // The disposal check runs on every read, even after the list is cached.
                EnsureNotDisposed();
                if (null == m_SubLocationalAttributes)
                {
                    nvdb.LocationalAttributeSetData owner = NativeOwner;
                    nvdb.LocationalAttributeTypeData type;
                    // When the owner's types do not hold this attribute's type id, the extents get
                    // an empty set of subtypes.
                    SortedDictionary<int, nvdb.LocationalAttributeTypeData> subTypes = owner.Types.TryGetValue(NativeAttribute.TypeId, out type)
                        ? type.SubTypes
                        : new SortedDictionary<int, nvdb.LocationalAttributeTypeData>();
                    m_SubLocationalAttributes = QuadriLocationalAttributeList.Create(Model, Project, NativeAttribute.Items, subTypes, owner.Feature);
                }
                return m_SubLocationalAttributes;
            }
        }

        /// <summary>
        /// True when every extent of the list is locked.
        /// </summary>
        public override bool IsInLockSection()
        {
            QuadriLocationalAttributeList list = List;
            // The loop stops at the first extent that is not in a lock section; an empty list
            // returns true.
            for (int i = 0; i < list.Count; i++)
            {
                if (!list.GetLocationalAttributeAt(i).IsInLockSection())
                {
                    return false;
                }
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // Nulling the field after disposal keeps a later call from disposing the list twice.
            if (disposing && null != m_SubLocationalAttributes)
            {
                m_SubLocationalAttributes.Dispose();
                m_SubLocationalAttributes = null;
            }
            base.Dispose(disposing);
        }
    }
}
