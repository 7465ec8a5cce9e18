/*
 * Managed side of a native curb stone library. Dispose(true) goes through ReleaseResources to
 * WDispose(false), while the public WDispose() calls WDispose(true) and then suppresses
 * finalization. m_bdeleteUnmanaged starts true, DoNotFreeUnmanagedResources sets it to false, and
 * nothing here sets it back. WriteAttributesToXMLElems does nothing in this class, and a derived
 * class can override it.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   /** \brief Wrapper class to encapsulate CCurbStoneLibrary
    **/
   public partial class CurbStoneLibrary : IDisposable
   {
      private bool m_disposed = false;
      private bool m_bdeleteUnmanaged = true;
      private unsafe CCurbStoneLibrary* m_native;
      private int m_nCreationCount;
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
      protected virtual unsafe void WriteAttributesToXMLElems(SwitchingStream* sStream, short nIndent)
      {
      }
   }
}
