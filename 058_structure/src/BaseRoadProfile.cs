using System;
using CyvoVo.Novapoint.DomainSupport.Structure;
using structure.PolyLineNoDefs;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BaseRoadProfile
    // Comments: Wrapper class for the unmanaged class CBaseRoadProfile
    //-----------------------------------------------------------------------------
    public partial class BaseRoadProfile : IDisposable
    {
        private bool m_disposed;
        private bool m_bdeleteUnmanaged;
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBaseRoadProfile* m_native;
        #region operations
        // construction/destruction
        public unsafe BaseRoadProfile(CBaseRoadProfile* nativeRoadProfile)
        {
            m_native = nativeRoadProfile;
            m_disposed = false;
            // Unlike the other wrappers, this one starts out owning the native profile. Call
            // DoNotFreeUnmanagedResources when the profile belongs to someone else.
            m_bdeleteUnmanaged = true;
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

        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        #endregion

        /// <summary>
        /// Passes both arguments straight to the native profile; m_native must already be set.
        /// </summary>
        public unsafe double CalculateLayerDistanceAtPoint(PolylineNoType plNoType, double xVal)
        {
            double returnVal = NativeMethods.BRPF_CalculateLayerDistanceAtPoint(m_native, plNoType, xVal);
            return returnVal;
        }

        /// <summary>
        /// Hands out the raw pointer that this wrapper may free when disposed, so callers must not
        /// keep it past disposal.
        /// </summary>
        public unsafe CBaseRoadProfile* Native
        {
            get
            {
                return m_native;
            }
        }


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

    }
}
