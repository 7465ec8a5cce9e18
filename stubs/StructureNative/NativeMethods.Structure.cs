// Stand-in for the native tunnel structure library: making and freeing a structure, and its data
// manager (the triangulated scanner data files the structure refers to).
using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        public static CStructure* CStructure_New() => NativeRecord.New<CStructure>();

        /// <summary>
        /// Frees the structure with its reference lines (and their elements).
        /// </summary>
        public static void CStructure_Delete(CStructure* structure)
        {
            foreach (IntPtr line in Module1.RefLines(structure).Values)
                CBaseRefLine_Delete((CBaseRefLine*)line);
            NativeHeap.Delete(structure);
        }

        public static CDataManager* CStructure_GetDataManager(CStructure* structure) => NativeRecord.Part<CDataManager>(structure, "DataManager");

        public static void CDataManager_Clear(CDataManager* dataManager) => NativeRecord.Set(dataManager, "TinFilenames", new List<string>());
    }
}
