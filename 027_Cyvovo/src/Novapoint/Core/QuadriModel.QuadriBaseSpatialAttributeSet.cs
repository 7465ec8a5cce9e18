#nullable disable annotations

using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    public abstract partial class QuadriBaseSpatialAttributeSet : QuadriBaseSet
    {
        public unsafe IntPtr SpatialAttributeSetPtr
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
        internal unsafe nvdb.SpatialAttributeSet* NativeSpatialAttributeSet
        {
            get
            {
                EnsureNotDisposed();
                return (nvdb.SpatialAttributeSet*)NativeSet;
            }
        }

        ///<summary>
        /// Returns a pointer to the native attribute type set.
        /// For internal use only.
        ///</summary>
        internal unsafe nvdb.SpatialAttributeTypeSet* NativeSpatialAttributeTypeSet
        {
            get
            {
                EnsureNotDisposed();
                return m_SpatialAttributeTypeSet;
            }
        }

        public abstract QuadriBaseSpatialAttribute GetAttributeAt(Int32 index);

        #region private member methods

        private void Cleanup()
        {
            // The spatial attributes wrap native data of this set, so they are disposed before the
            // base releases it.
            foreach (QuadriBaseSpatialAttribute qba in GetOwnedQuadriAttributes())
            {
                if (null != qba)
                {
                    qba.Dispose();
                }
            }
        }
        #endregion

        private protected abstract unsafe void EnsureAttributeIsCurrentInSet(QuadriBaseSpatialAttribute sender, nvdb.SpatialAttributeSet** spatialAttributeSet);

        #region dispose private members

        private unsafe nvdb.SpatialAttributeTypeSet* m_SpatialAttributeTypeSet;

        /// <summary>
        /// Must implemented by derived classes. Should return all contained QuadriAttributes.
        /// </summary>
        /// <returns>Enumerable.</returns>
        private protected abstract IEnumerable<QuadriBaseSpatialAttribute> GetOwnedQuadriAttributes();
        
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
