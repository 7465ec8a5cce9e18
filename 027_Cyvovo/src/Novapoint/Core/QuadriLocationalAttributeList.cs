/*
 * Keeps the locational attribute wrappers created for a native locational attribute set. They are
 * indexed both by position and by wrapper, so either can be found from the other. The base class
 * receives the native handles; this part keeps the two maps.
 */
using System.Collections.Generic;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriLocationalAttributeList : QuadriBaseLocationalAttributeSet
    {
        /// <summary>
        /// Maps position to wrapper; filled only by CreateQuadriLocationalAttribute.
        /// </summary>
        private Dictionary<int, QuadriBaseLocationalAttribute> m_LocationalAttributes;
        /// <summary>
        /// The reverse map, wrapper to position; its keys are the wrappers this list reports as
        /// owned.
        /// </summary>
        private Dictionary<QuadriBaseLocationalAttribute, int> m_LocationalAttributeIndices;

        unsafe internal QuadriLocationalAttributeList(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.LocationalAttributeSet* locationalAttributeSet, nvdb.LocationalAttributeTypeSet* locationalAttributeTypeSet)
            : base(quadriModel, project, objectPool, locationalAttributeSet, locationalAttributeTypeSet)
        {
            // If building the maps throws, the finally block disposes what the base constructor
            // acquired, because the caller never receives the object to dispose it.
            bool success = false;
            try
            {
                m_LocationalAttributes = new Dictionary<int, QuadriBaseLocationalAttribute>();
                m_LocationalAttributeIndices = new Dictionary<QuadriBaseLocationalAttribute, int>();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Returns the live key collection, not a copy, so wrappers created later appear in it.
        /// </summary>
        private protected override IEnumerable<QuadriBaseLocationalAttribute> GetOwnedQuadriLocationalAttributes()
        {
            return m_LocationalAttributeIndices.Keys;
        }

        private QuadriBaseLocationalAttribute FindQuadriLocationalAttribute(int index)
        {
            QuadriBaseLocationalAttribute dictValue = null;
            // Returns null for an index that has no wrapper yet.
            m_LocationalAttributes.TryGetValue(index, out dictValue);
            return (dictValue);
        }

        unsafe private QuadriBaseLocationalAttribute CreateQuadriLocationalAttribute(nvdb.LocationalAttributeSet* locationalAttributeSet, int index)
        {
            QuadriBaseLocationalAttribute newAttribute = CreateLocationalAttribute(locationalAttributeSet);
            // The indexer replaces any wrapper already at this index instead of throwing as Add
            // would.
            m_LocationalAttributes[index] = newAttribute; // update or add to dictionary
            m_LocationalAttributeIndices[newAttribute] = index;

            return (newAttribute);
        }
    }
}
