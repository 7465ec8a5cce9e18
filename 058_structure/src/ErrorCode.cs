using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
   /// <summary>
   ///  Wrapper class to encapsulate CErrorCode
   /// </summary>
   public partial class ErrorCode : IDisposable
   {
      /// <summary>
      /// What a scanner data triangulation answers instead of its triangle count when it builds
      /// none: no data, no result file name, no result folder, no input files, no surface made.
      /// </summary>
      public const int NO_CONTENT = -1, NO_FILENAME = -2, NO_DIRECTORY = -3, NO_INPUT = -4, DO_BUILDROAD = -10;

      private bool m_disposed = false;
      private bool m_bdeleteUnmanaged = true;
      private unsafe CErrorCode* m_native;
      public void Dispose(){
            this.Dispose(true);
            GC.SuppressFinalize(this);
      }
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
            if (disposing)
            {
                this.ReleaseResources();
            }
      }
      private void ReleaseResources()
      {
         this.WDispose(false);
      }
      public void WDispose()
      {
         this.WDispose(true);
         GC.SuppressFinalize(this);
      }
      private unsafe void WDispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         // Releases only once, only while a pointer is held, and only when this wrapper owns it.
         // m_disposed is set even when nothing was released, so a later call never releases.
         if (!this.m_disposed && this.m_native != null && this.m_bdeleteUnmanaged)
         {
            CErrorCode* ptr = this.m_native;
            if (ptr != null)
            {
               // The pointer is handed to Module1.hll with 1u and then dropped.
               Module1.hll(ptr, 1u);
            }
            this.m_native = null;
         }
         this.m_disposed = true;
      }
      public unsafe CErrorCode* Native
      {
         get
         {
            CErrorCode* native = this.m_native;
            return native;
         }
      }
   }
}
