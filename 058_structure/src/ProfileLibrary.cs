/*
 * Wraps a native profile library. Dispose(true) goes through ReleaseResources to WDispose(false),
 * and the public WDispose() calls WDispose(true) and then suppresses finalization.
 * m_bdeleteUnmanaged starts true, and DoNotFreeUnmanagedResources is the only member here that
 * changes it, setting it to false.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   /// <summary>
   ///  Wrapper class to encapsulate CProfileLibrary
   /// </summary>
   public partial class ProfileLibrary : IDisposable
   {
      private bool m_disposed = false;
      private bool m_bdeleteUnmanaged = true;
      private unsafe CProfileLibrary* m_native;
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
      public void DoNotFreeUnmanagedResources()
      {
         this.m_bdeleteUnmanaged = false;
      }
   }
}
