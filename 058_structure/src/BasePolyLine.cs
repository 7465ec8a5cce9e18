using System;

namespace structure
{
    //-----------------------------------------------------------------------------
    // CLASS: BasePolyLine
    // Comments: Wrapper class for the unmanaged class CBasePolyLine
    //-----------------------------------------------------------------------------
    public partial class BasePolyLine : IDisposable
    {

        /// <summary>
        /// Every call forwards this pointer unchanged, so it must stay valid for as long as the
        /// wrapper is used.
        /// </summary>
        private unsafe CyvoVo.Novapoint.DomainSupport.Structure.CBasePolyLine* m_native;
        private bool m_disposed;
        private bool m_bdeleteUnmanaged;

        #region operations
        // construction/destruction
        public unsafe BasePolyLine(CyvoVo.Novapoint.DomainSupport.Structure.CBasePolyLine* native)
        {
            m_native = native;
            m_disposed = false;
            // Starts false, so by default this wrapper does not own the native polyline.
            m_bdeleteUnmanaged = false;
        }

        /// <summary>
        /// The IDisposable path goes through WDispose with false, while the public WDispose passes
        /// true.
        /// </summary>
        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        /// <summary>
        /// Use this function as it takes care of both deleting native and managed parts
        /// </summary>
        public void WDispose()
        {
            //force deletion of unmanaged object...
            WDispose(true); 
            // The dispose work has already run, so the finalizer is skipped.
            System.GC.SuppressFinalize(this); 
        }

        /// <summary>
        /// Call this function if you want to delete the wrapper, but NOT the native object.
        /// </summary>
        public void DoNotFreeUnmanagedResources()
        {
            m_bdeleteUnmanaged = false;
        }

        // get number of stake points in polyline
        public unsafe int GetCount()
        {
            // The second argument is always true here; callers cannot choose false.
            int returnCode = NativeMethods.CBasePolyLine_GetCount(m_native, true);
            return returnCode;
        }

        // does the BasePolyLine include the BaseSectPoint?
        public unsafe bool PointInsidePolygon(BaseSectPoint pPoint)
        {
            bool returnCode;
            // pPoint must not be null, because its native pointer is read before the native call.
            CyvoVo.Novapoint.DomainSupport.Structure.CBaseSectPoint* native = pPoint.GetNative();
            returnCode = NativeMethods.CBasePolyLine_PointInsidePolygon(m_native, native);
            return returnCode;

        }

        // set whether the BasePolyLine is closed
        public unsafe void SetClosed(bool bClosed)
        {
            NativeMethods.CBasePolyLine_SetClosed(m_native, bClosed);
        }

        // is the BasePolyLine closed?
        public unsafe bool GetClosed()
        {
            bool returnCode = NativeMethods.CBasePolyLine_GetClosed(m_native);
            return returnCode;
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
        #endregion
    }
}
