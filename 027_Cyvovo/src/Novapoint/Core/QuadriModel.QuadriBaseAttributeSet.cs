#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    public abstract partial class QuadriBaseAttributeSet : QuadriBaseSet
    {
        public unsafe IntPtr AttributeSetPtr
        {
            get
            {
                EnsureNotDisposed();
                return (IntPtr)NativeSet;
            }
        }

        ///<summary>
        /// Returns a pointer to the native attribute set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.AttributeSet* NativeAttributeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.AttributeSet*)NativeSet;
            }
        }

        ///<summary>
        /// Returns a pointer to the native attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.AttributeTypeSet* NativeAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                // This pointer is kept apart from the set itself and is not freed by Cleanup.
                return m_AttributeTypeSet;
            }
        }

        public abstract QuadriBaseAttribute GetAttributeAt(Int32 index);

        #region private member methods

        private void Cleanup()
        {
            // The attributes wrap native data of this set, so they are disposed before the base
            // releases that set.
            foreach (QuadriBaseAttribute qba in GetOwnedQuadriAttributes())
            {
                if (null != qba)
                {
                    qba.Dispose();
                }
            }
        }
        #endregion

        private protected abstract unsafe void EnsureAttributeIsCurrentInSet(QuadriBaseAttribute sender, nvdb.AttributeSet** attributeSet);

        #region dispose private members

        private unsafe nvdb.AttributeTypeSet* m_AttributeTypeSet;

        /// <summary>
        /// Must implemented by derived classes. Should return all contained QuadriAttributes.
        /// </summary>
        /// <returns>Enumerable.</returns>
        private protected abstract IEnumerable<QuadriBaseAttribute> GetOwnedQuadriAttributes();
        
        #endregion dispose private members

        #region dispose private members

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                //
                // Dispose all managed objects.
                // Any unmanaged objects will get disposed at the bottom.
                //
                try
                {
                    Cleanup();
                }
                finally
                {
                    // The base dispose runs in finally so the native set is released even if
                    // disposing an attribute throws.
                    base.Dispose(true);
                }
            }
            else
            {
                //
                // Cleanup any unmanaged objects.
                //
                base.Dispose(false);
            }
        }

        #endregion dispose private members
    }
}
