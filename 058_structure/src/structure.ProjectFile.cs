/*
 * Manages a project file that keeps an ordered list of structure paths, through a native object
 * this wrapper normally owns. Static members create a new file, load one by name, or read and
 * update the list of recently used files. Instance members save the file, read its name, report
 * unsaved changes and edit the list by index. Each index method checks the upper bound against the
 * count from Module1.lee before the native call, and entries come back as StructurePaths wrappers
 * around native pointers. WDispose releases this object's pointer only while m_DeleteNative is
 * true.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;
namespace structure
{
   public unsafe partial class ProjectFile : IDisposable
   {
         private unsafe CProjectFile* m_Native;
         /// <summary>
         /// Both factory methods set it to true. SetDeleteNative can clear it when another owner
         /// takes over the native project file.
         /// </summary>
         private bool m_DeleteNative;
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
         /// With m_DeleteNative false the pointer is left as it is and stays readable through
         /// GetNative. Otherwise it is passed to Module1.hqk and cleared, so a second call does
         /// nothing.
         /// </summary>
         public unsafe void WDispose()
         {
            if (this.m_Native != null && this.m_DeleteNative)
            {
               CProjectFile* ptr = this.m_Native;
               if (ptr != null)
               {
                  Module1.hqk(ptr, 1u);
               }
               this.m_Native = null;
            }
         }
         /// <summary>
         /// Same as CreateNew with an empty file name.
         /// </summary>
         /// <summary>
         /// A new, empty project file of the given name (not yet saved).
         /// </summary>
         public static unsafe ProjectFile CreateNew(string fileName)
         {
            return new ProjectFile(Module1.NewProjectFile(fileName), true);
         }
         /// <summary>
         /// Reads a project file; null when it cannot be read.
         /// </summary>
         public static unsafe ProjectFile Load(string fileName)
         {
            CProjectFile* native = Module1.LoadProjectFile(fileName);
            // A null native result means the file could not be read, and no wrapper is made for
            // it.
            return native == null ? null : new ProjectFile(native, true);
         }
         /// <summary>
         /// Reads the most recently used project file; null when there is none or it cannot be read.
         /// </summary>
         public static ProjectFile LoadMostRecentlyUsed()
         {
            System.Collections.Generic.List<string> files = GetRecentlyUsedPaths();
            // Takes only the first path. If that one fails to load, the result is null and no
            // older file is tried.
            return files.Count == 0 ? null : Load(files[0]);
         }
         /// <summary>
         /// The most recently used project files, the last used first.
         /// </summary>
         public static System.Collections.Generic.List<string> GetRecentlyUsedPaths()
         {
            return Module1.GetRecentlyUsedProjectFiles();
         }
         public static void SetMostRecentlyUsedPath(string fileName)
         {
            Module1.SetMostRecentlyUsedProjectFile(fileName);
         }
         [return: MarshalAs(UnmanagedType.U1)]
         public unsafe bool SaveAs(string fileName)
         {
            return Module1.SaveProjectFileAs(m_Native, fileName);
         }
         public unsafe void ReplaceStructurePathsAtIndex(int index, StructurePaths paths)
         {
            // Replacing needs an existing entry: with 3 entries, indices 0 to 2 pass and 3 throws
            // IndexOutOfRangeException.
            if (index >= (int)Module1.lee(m_Native))
            {
               throw new IndexOutOfRangeException();
            }
            Module1.ReplaceStructurePaths(m_Native, index, paths.GetNative());
         }
         public unsafe void InsertStructurePathsAtIndex(int index, StructurePaths paths)
         {
            // Insertion also accepts an index equal to the count, one past the last entry: with 3
            // entries, 3 passes and 4 throws.
            if (index > (int)Module1.lee(m_Native))
            {
               throw new IndexOutOfRangeException();
            }
            Module1.InsertStructurePaths(m_Native, index, paths.GetNative());
         }
         /// <summary>
         /// The given paths become the first (most recently used) ones.
         /// </summary>
         public unsafe void SetMostRecentlyUsedStructurePaths(StructurePaths paths)
         {
            Module1.SetMostRecentlyUsedStructurePaths(m_Native, paths.GetNative());
         }
         public static ProjectFile CreateNew()
         {
            ProjectFile projectFile = ProjectFile.CreateNew("");
            return projectFile;
         }
         [return: MarshalAs(UnmanagedType.U1)]
         public unsafe bool Save()
         {
            bool result = Module1.leh(this.m_Native);
            return result;
         }
         public unsafe string GetFileName()
         {
            string result = Module1.fub(Module1.lef(m_Native));
            return result;
         }
         public unsafe int GetNumberOfStructurePaths()
         {
            int result = (int)Module1.lee(m_Native);
            return result;
         }
         public unsafe StructurePaths GetMostRecentlyUsedStructurePaths()
         {
            StructurePaths result;
            // An empty list returns null instead of calling Module1.led, so callers must check for
            // null.
            if (Module1.lee(m_Native) != 0uL)
            {
               result = new StructurePaths(Module1.led(m_Native));
            }
            else
            {
               result = null;
            }
            return result;
         }
         public unsafe StructurePaths GetStructurePathsAtIndex(int index)
         {
            if (index >= (int)Module1.lee(m_Native))
            {
               throw new IndexOutOfRangeException();
            }
            // Each call makes a new wrapper around the pointer Module1.leb returns, and disposing
            // that wrapper passes the pointer to the release call in StructurePaths.
            StructurePaths result = new StructurePaths(Module1.leb(m_Native, (uint)index));
            return result;
         }
         public unsafe void RemoveStructurePathsAtIndex(int index)
         {
            if (index >= (int)Module1.lee(m_Native))
            {
               throw new IndexOutOfRangeException();
            }
            Module1.ldz(m_Native, (uint)index);
         }
         [return: MarshalAs(UnmanagedType.U1)]
         public unsafe bool HasUnsavedChanges()
         {
            // Reports the native object's own flag, since nothing in this wrapper tracks changes.
            bool result = Module1.ldt(m_Native);
            return result;
         }
         public unsafe CProjectFile* GetNative()
         {
            CProjectFile* native = m_Native;
            return native;
         }
         // #structure# Wrapper: Wether the Native Object shall also be deleted
         [return: MarshalAs(UnmanagedType.U1)]
         public bool GetDeleteNative()
         {
            bool deleteNative = m_DeleteNative;
            return deleteNative;
         }
         /// <summary>
         /// Set it to false before disposing when the native project file must outlive this
         /// wrapper.
         /// </summary>
         public void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
         {
            m_DeleteNative = deleteNative;
         }

         // @cond DEV
         // #structure# Wrapper: Constructor to create ProjectFile from native Object
         private unsafe ProjectFile(CProjectFile* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
         {
            this.m_Native = native;
            this.m_DeleteNative = deleteNative;
         }
         // @endcond
   }
}
