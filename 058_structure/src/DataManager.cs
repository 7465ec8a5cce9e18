/*
 * Wraps a native data manager and forwards calls to NativeMethods, most of them about the list of
 * TIN file names it keeps. File names are registered, counted, unregistered or cleared through the
 * native object, and DeleteUnusedTinFiles then acts on that list. Disposing this wrapper never
 * frees the native object: WDispose only nulls the pointer and marks the wrapper disposed, and
 * after that Native returns null.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   public partial class DataManager : IDisposable, IDataManager
   {
      protected bool m_Disposed;
      protected unsafe CDataManager* m_Native;
      public unsafe DataManager(CDataManager* native)
      {
         this.m_Native = native;
         this.m_Disposed = false;
      }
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
      /// <summary>
      /// Public way to detach from the native data manager. Calling it more than once only sets the
      /// same two fields again.
      /// </summary>
      public void WDispose()
      {
         this.WDispose(true);
         GC.SuppressFinalize(this);
      }
      private unsafe void WDispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         // The data manager belongs to its structure, which frees it.
         this.m_Native = null;
         this.m_Disposed = true;
      }
      public unsafe void Clear()
      {
         NativeMethods.CDataManager_Clear(this.m_Native);
      }
      /// <summary>
      /// The triangulated scanner data (TIN) files the structure refers to.
      /// </summary>
      public unsafe int NumTinFilenames
      {
         // Counts the collection that CDataManager_TinFilenames returns at the moment of the call,
         // fetched again on each access.
         get { return NativeMethods.CDataManager_TinFilenames(this.m_Native).Count; }
      }
      public unsafe void RegisterTinFilename(string fileName)
      {
         NativeMethods.CDataManager_RegisterTinFilename(this.m_Native, fileName);
      }
      /// <summary>
      /// The file is no longer referred to; DeleteUnusedTinFiles removes it unless it is
      /// registered again first.
      /// </summary>
      public unsafe void UnregisterTinFilename(string fileName)
      {
         NativeMethods.CDataManager_UnregisterTinFilename(this.m_Native, fileName);
      }
      public unsafe void ClearAllTinFilenames()
      {
         // Calls Clear on that returned collection rather than unregistering the names one by one.
         NativeMethods.CDataManager_TinFilenames(this.m_Native).Clear();
      }
      public unsafe void DeleteUnusedTinFiles()
      {
         NativeMethods.CDataManager_DeleteUnusedTinFiles(this.m_Native);
      }
      public unsafe CDataManager* Native
      {
         get
         {
            CDataManager* native = this.m_Native;
            return native;
         }
      }
   }
}
