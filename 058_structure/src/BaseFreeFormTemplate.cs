/*
 * Wraps a native free-form template pointer and forwards each call to a Module1 function with that
 * pointer, adding no checks of its own. The constructor records in m_deleteNative whether this
 * wrapper is meant to delete the native object. Dispose(true) reaches WDispose through
 * ReleaseResources. The closed flag, the formula item count, the transient flag and the reset and
 * clear calls all read or change the same native object.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   public partial class BaseFreeFormTemplate : IDisposable
   {
      protected unsafe CBaseFreeFormTemplate* m_native;
      /// <summary>
      /// True when the creator passes ownership of the native template. Only the constructor sets
      /// it.
      /// </summary>
      protected bool m_deleteNative;
      public unsafe BaseFreeFormTemplate(CBaseFreeFormTemplate* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
      {
         this.m_native = native;
         this.m_deleteNative = deleteNative;
      }
      private void ReleaseResources()
      {
         this.WDispose();
      }
      public unsafe void ClearItemLists()
      {
         Module1.kla(this.m_native);
      }
      public unsafe void SetClosed([MarshalAs(UnmanagedType.U1)] bool bClosed)
      {
         Module1.kkx(this.m_native, bClosed);
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetClosed()
      {
         bool result = Module1.kkw(this.m_native);
         return result;
      }
      public unsafe int GetNFormulaItems()
      {
         int result = Module1.kkv(this.m_native);
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetTransient()
      {
         bool result = Module1.kks(this.m_native);
         return result;
      }
      public unsafe void ResetFormulaGeometryInfo()
      {
         Module1.kkj(this.m_native);
      }
      public unsafe void DumpTemplateInfo()
      {
         Module1.kkh(this.m_native);
      }
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            this.ReleaseResources();
         }
      }
      public void Dispose()
      {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
