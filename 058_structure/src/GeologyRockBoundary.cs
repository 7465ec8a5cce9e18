/*
 * Wraps a native CGeologyRockBoundary pointer in a managed object whose lifetime handling comes
 * from GeologyRegistration. The constructor casts the pointer to the registration type and hands
 * it, with the deleteNative flag, to the base class. GetNative casts the base's stored m_native
 * back to the rock-boundary type. Explicit disposal runs WDispose and then base Dispose(true);
 * finalizer-style disposal only calls base Dispose(false).
 */
using System;

namespace structure
{
    public class GeologyRockBoundary : structure.GeologyRegistration, IDisposable
    {
        /// <summary>
        /// deleteNative is marshalled as a one-byte boolean and passed unchanged to the base.
        /// </summary>
        public unsafe GeologyRockBoundary(CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRockBoundary* native, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool deleteNative) : base((CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRegistration*)(native), deleteNative)
        {
        }

        #region Dispose

        private void DisposeWrapper()
        {
            this.WDispose();
        }

        /// <summary>
        /// Dispose method, do not override!
        /// </summary>
        public void WDispose()
        {
            base.WDispose();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
        {
            // A_0 is true only on explicit disposal; the finally block ensures base.Dispose(true)
            // still runs if WDispose throws.
            if (A_0)
            {
                try
                {
                    this.DisposeWrapper();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the native object used internally.
        /// </summary>
        public unsafe CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRockBoundary* GetNative()
        {
            // This cast holds only because the constructor stored a CGeologyRockBoundary pointer
            // in m_native; nothing here checks the type.
            CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRockBoundary* nativeCGeologyRockBoundaryPtr = (CyvoVo.Novapoint.DomainSupport.Structure.CGeologyRockBoundary*)m_native;
          
            return nativeCGeologyRockBoundaryPtr;
        }
        #endregion
    }
}
