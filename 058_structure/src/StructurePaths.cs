/*
 * Holds the file paths of one structure in a native object. The first constructor makes that
 * object from five values, and the second takes it over from a pointer. The road model, terrain
 * model and shift log setters all go through one native call keyed by a name, and the tunnel
 * geometry path has a getter but no setter here. Getters turn native strings into managed ones
 * with Module1.fub, and the existence checks ask the native object about each file and about the
 * structure files together. WDispose releases the pointer whenever it is non-null, whichever
 * constructor set it.
 */
using System;
using System.Runtime.InteropServices;
using structure;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
   public unsafe class StructurePaths : IDisposable
   {
      /// <summary>
      /// Set by either constructor and cleared by WDispose. The other methods pass it straight to
      /// Module1.
      /// </summary>
      private unsafe CStructurePaths* m_Native;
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
         this.WDispose();
      }
      /// <summary>
      /// The field is cleared after release, so a second call, or Dispose after it, does nothing.
      /// </summary>
      public unsafe void WDispose()
      {
         if (this.m_Native != null)
         {
            CStructurePaths* ptr = this.m_Native;
            if (ptr != null)
            {
               Module1.iwt(ptr, 1u);
            }
            this.m_Native = null;
         }
      }
      /// <summary>
      /// New paths of the files a structure is made from: its tunnel geometry, road model, terrain
      /// model and shift log, and whether the terrain model is used.
      /// </summary>
      public unsafe StructurePaths(string tunnelGeometryPath, string roadModelPath, string terrainModelPath, string shiftLogPath, [MarshalAs(UnmanagedType.U1)] bool useTerrainModel)
      {
         this.m_Native = Module1.NewStructurePaths(tunnelGeometryPath, roadModelPath, terrainModelPath, shiftLogPath, useTerrainModel);
      }
      /// <summary>
      /// Takes over a native paths object, which this wrapper then frees.
      /// </summary>
      public unsafe StructurePaths(CStructurePaths* native)
      {
         // ProjectFile uses this constructor for the entries it returns, so disposing one of those
         // wrappers sends the pointer ProjectFile handed out to Module1.iwt.
         this.m_Native = native;
      }
      public unsafe void SetRoadModelPath(string path)
      {
         // The key string chooses which path SetStructurePath changes, and the three setters
         // differ only in that key.
         Module1.SetStructurePath(m_Native, "RoadModel", path);
      }
      public unsafe void SetTerrainModelPath(string path)
      {
         Module1.SetStructurePath(m_Native, "TerrainModel", path);
      }
      public unsafe void SetShiftLogPath(string path)
      {
         Module1.SetStructurePath(m_Native, "ShiftLog", path);
      }
      /// <summary>
      /// The file generated from the road model, the one RoadModelFileExists looks for.
      /// </summary>
      public unsafe string GetRoadModelGenFilePath()
      {
         return Module1.RoadModelGenFilePath(m_Native);
      }
      public unsafe string GetTunnelGeometryPath()
      {
         string result = Module1.fub(Module1.lrq(m_Native));
         return result;
      }
      public unsafe string GetRoadModelPath()
      {
         string result = Module1.fub(Module1.lro(m_Native));
         return result;
      }
      public unsafe string GetTerrainModelPath()
      {
         string result = Module1.fub(Module1.lrl(m_Native));
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool GetUseTerrainModel()
      {
         bool result = Module1.lri(m_Native);
         return result;
      }
      public unsafe void SetUseTerrainModel([MarshalAs(UnmanagedType.U1)] bool bValue)
      {
         Module1.lrh(m_Native, bValue);
      }
      public unsafe string GetShiftLogPath()
      {
         string result = Module1.fub(Module1.lrg(m_Native));
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool TunnelGeometryFileExists()
      {
         bool result = Module1.lre(m_Native);
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool RoadModelFileExists()
      {
         bool result = Module1.lrd(m_Native);
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool TerrainModelFileExists()
      {
         bool result = Module1.lrc(m_Native);
         return result;
      }
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool ShiftLogFileExists()
      {
         bool result = Module1.lra(m_Native);
         return result;
      }
      /// <summary>
      /// Unlike the four checks above, this asks about the structure's files together in one native
      /// call.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool StructureFilesExists()
      {
         bool result = Module1.lrb(m_Native);
         return result;
      }
      public unsafe CStructurePaths* GetNative()
      {
         CStructurePaths* native = m_Native;
         return native;
      }
   }
}
