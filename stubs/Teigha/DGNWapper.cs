// Stand-in for DGNWapper, the native DGN import library (C++ on Teigha's DGN reader) that 039's wrappers
// (DgnImportOptionsWrapper, DgnImportWrapper) reach through pointers, written from those callers. No DGN reader
// runs here: an importer opens a file and finds no elements in it; the options block keeps what it is given.

using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    public static unsafe class DGNWapper
    {
        /// <summary>The import options block: its first field the flag that the user's attribute values are defined.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DgnImportOptions
        {
            public bool IsDefined;
        }

        /// <summary>The importer: the number of elements of the file last opened.</summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DGNImporter
        {
            public int ElementCount;
        }

        public static DgnImportOptions* new_DgnImportOptions()
        {
            var options = (DgnImportOptions*)Marshal.AllocHGlobal(sizeof(DgnImportOptions));
            *options = new DgnImportOptions();
            return options;
        }

        public static void delete_DgnImportOptions(DgnImportOptions* options)
        {
            Marshal.FreeHGlobal((IntPtr)options);
        }

        public static void DgnImportOptions_Reset(DgnImportOptions* options)
        {
            *options = new DgnImportOptions();
        }

        public static void DgnImportOptions_ResetShape(DgnImportOptions* options)
        {
            options->IsDefined = false;
        }

        /// <summary>Whether the triangles of a level are merged into one surface: so by default (no level is kept apart here).</summary>
        public static bool DgnImportOptions_MergeTriangles(DgnImportOptions* options, uint entryId)
        {
            return true;
        }

        public static DGNImporter* new_DGNImporter()
        {
            var importer = (DGNImporter*)Marshal.AllocHGlobal(sizeof(DGNImporter));
            *importer = new DGNImporter();
            return importer;
        }

        public static void delete_DGNImporter(DGNImporter* importer)
        {
            Marshal.FreeHGlobal((IntPtr)importer);
        }

        /// <summary>
        /// Opens a DGN file: the number of its elements the importer can hand on (none: no DGN reader runs here), or
        /// -1 when the file cannot be opened.
        /// </summary>
        public static int DGNImporter_Open(DGNImporter* importer, string fileName)
        {
            if (!File.Exists(fileName))
            {
                return -1;
            }
            importer->ElementCount = 0;
            return importer->ElementCount;
        }
    }
}
