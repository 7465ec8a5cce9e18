/*
 * Keeps managed attribute wrappers for a native attribute set in a dictionary keyed by attribute
 * type id. The dictionary is handed to the base class through GetOwnedQuadriAttributes, and the
 * base Cleanup disposes each non-null wrapper in it when the set is disposed with disposing true.
 */
#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriAttributeSet : QuadriBaseAttributeSet
    {
        /// <summary>
        /// Throws if the set is disposed. Otherwise it returns the attribute TryGetAttribute finds
        /// for the type id, or else the one CreateNewAttribute makes.
        /// </summary>
        public QuadriBaseAttribute EnsureAttribute(Int32 attributeTypeId)
        {
            QuadriBaseAttribute attribute = null;
            EnsureNotDisposed();

            attribute = null;

            if (!TryGetAttribute(attributeTypeId, out attribute))
            {
                attribute = CreateNewAttribute(attributeTypeId);
            }

            return attribute;
        }
        #region private member methods


        #region private member methods

        private QuadriBaseAttribute FindQuadriAttribute(Int32 attributeTypeId)
        {
            QuadriBaseAttribute quadriBaseAttribute = null;
            // On a miss TryGetValue leaves the out value null, so an uncached id yields null
            // rather than an exception.
            m_Attributes.TryGetValue(attributeTypeId, out quadriBaseAttribute);
            return quadriBaseAttribute;
        }

        private unsafe QuadriBaseAttribute CreateQuadriAttribute(nvdb.AttributeSet* attributeSet, Int32 attributeTypeId)
        {
            QuadriBaseAttribute result = CreateAttribute(attributeSet);
            // Indexer assignment replaces any wrapper already cached under this id instead of
            // throwing on a duplicate key.
            m_Attributes[attributeTypeId] = result;
            return result;
        }

        #endregion
        /// <summary>
        /// Must implemented by derived classes. Should return all contained QuadriAttributes.
        /// </summary>
        /// <returns>Enumerable.</returns>
        private protected override IEnumerable<QuadriBaseAttribute> GetOwnedQuadriAttributes()
        {
            // This is the live Values view, so wrappers cached later are still seen when the base
            // disposes them.
            return m_Attributes.Values;
        }

        #endregion

        #region Constructors

        internal unsafe QuadriAttributeSet(QuadriModel quadriModel, QuadriProjectBase project,
            nvdb.ObjectPool* objectPool, nvdb.AttributeSet* attributeSet, nvdb.AttributeTypeSet* attributeTypeSet) :
            base(quadriModel, project, objectPool, attributeSet, attributeTypeSet)
        {
            // If the try throws, success stays false, so the base dispose runs in finally before
            // the exception leaves the constructor.
            bool success = false;
            try
            {
                m_Attributes = new Dictionary<Int32, QuadriBaseAttribute>();
                success = true;
            }
            finally
            {
                if (!success)
                {
                    // Dispose also in case of extraordinary exceptions
                    base.Dispose(true);
                }
            }
        }

        #endregion

        #region private member data
        private Dictionary<Int32, QuadriBaseAttribute> m_Attributes;
        #endregion
    }
}
