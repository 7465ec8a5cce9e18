using System;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BaseBolt
    // Comments: Wrapper class for the unmanaged class CBaseBolt
    //-----------------------------------------------------------------------------
    public partial class BaseBolt : IDisposable
    {
        protected bool m_disposed;
        protected bool m_bdeleteUnmanaged;

        /// <summary>
        /// Protected, so derived wrappers reach the native bolt directly without going through
        /// GetNative.
        /// </summary>
        protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseBolt* m_native;

        #region operations
        // construction/destruction
        public unsafe BaseBolt(CBaseBolt* pNative)
        {
            m_native = pNative;
            // Starts false, so a plain wrapper does not own the bolt. FreeUnmanagedResources opts
            // in and DoNotFreeUnmanagedResources opts back out; the last call made wins.
            m_bdeleteUnmanaged = false;
            m_disposed = false;
        }

        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        /// <summary>
        /// Gets the native pointer to the unmanged C++ object...
        /// </summary>
        public unsafe CBaseBolt* GetNative()
        {
            return m_native;
        }

        /// <summary>
        /// Use this function as it takes care of both deleting native and managed parts
        /// </summary>
        public void WDispose()
        {
            //force deletion of unmanaged object...
            WDispose(true); 
            System.GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Call this function if you want to delete the wrapper, but NOT the native object.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = false;
        }
        public void FreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = true;
        }
        #endregion





        #region standard_ND_operations

        // standard destroy procedure
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                wrapped_Dispose();
        }

        // standard dispose procedure
        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
