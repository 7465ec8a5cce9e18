// Stand-in for the native tunnel structure library: making and freeing a structure, and its data
// manager (the triangulated scanner data files the structure refers to).
using System;
using System.Collections.Generic;
using System.Xml.Linq;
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

        public static string CStructure_GetTaskGUID(CStructure* structure) => NativeRecord.Get<string>(structure, "TaskGUID") ?? "";

        public static void CStructure_SetName(CStructure* structure, string name) => NativeRecord.Set(structure, "Name", name ?? "");

        public static string CStructure_GetName(CStructure* structure) => NativeRecord.Get<string>(structure, "Name") ?? "";

        /// <summary>
        /// Forgets the structure's reference lines without freeing them (their owners keep them).
        /// </summary>
        public static void CStructure_EmptyRefLineList(CStructure* structure) => Module1.RefLines(structure).Clear();

        /// <summary>
        /// Writes the structure (with its reference lines and their elements) to a tunnel geometry
        /// file (its root TunnelGeometry, by which an import tells the file's kind); without a file
        /// name, to the file it was read from. False when it cannot be written.
        /// </summary>
        public static bool CStructure_WriteXML(CStructure* structure, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                fileName = NativeRecord.Get<string>(structure, "GeometryFile");
            if (string.IsNullOrEmpty(fileName))
                return false;
            try
            {
                new XElement("TunnelGeometry", new XAttribute("Version", Module1.lvs() + "." + Module1.lvr()), NativeXml.Write(structure)).Save(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            NativeRecord.Set(structure, "GeometryFile", fileName);
            return true;
        }

        /// <summary>
        /// Reads a tunnel geometry file into the structure and keeps the road model it is laid out
        /// on. False when the file cannot be read.
        /// </summary>
        public static bool CStructure_ReadXML(CStructure* structure, string fileName, string roadModelFile)
        {
            XElement root;
            try
            {
                root = XElement.Load(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            // A new project's geometry file (<TunnelGeometry/>) holds no record: an empty structure.
            if (root.Element("Record") != null)
                NativeXml.Read(root.Element("Record"), structure);
            NativeRecord.Set(structure, "GeometryFile", fileName);
            NativeRecord.Set(structure, "FileVersion", (string)root.Attribute("Version") ?? "");
            NativeRecord.Set(structure, "ErrorCodes", MissingReferencedFiles(structure));
            NativeRecord.Set(structure, "RoadModelFile", roadModelFile ?? "");
            return true;
        }

        public static CDataManager* CStructure_GetDataManager(CStructure* structure) => NativeRecord.Part<CDataManager>(structure, "DataManager");

        public static void CDataManager_Clear(CDataManager* dataManager) => NativeRecord.Set(dataManager, "TinFilenames", new List<string>());

        /// <summary>
        /// The TIN files the structure refers to (made empty when first asked for).
        /// </summary>
        public static List<string> CDataManager_TinFilenames(CDataManager* dataManager)
        {
            if (!NativeRecord.Has(dataManager, "TinFilenames"))
                CDataManager_Clear(dataManager);
            return NativeRecord.Get<List<string>>(dataManager, "TinFilenames");
        }

        public static void CDataManager_RegisterTinFilename(CDataManager* dataManager, string fileName)
        {
            List<string> files = CDataManager_TinFilenames(dataManager);
            if (!files.Contains(fileName))
                files.Add(fileName);
        }

        public static void CDataManager_UnregisterTinFilename(CDataManager* dataManager, string fileName)
        {
            if (CDataManager_TinFilenames(dataManager).Remove(fileName))
                UnusedTinFiles(dataManager).Add(fileName);
        }

        /// <summary>
        /// Deletes the unregistered TIN files that have not been registered again.
        /// </summary>
        public static void CDataManager_DeleteUnusedTinFiles(CDataManager* dataManager)
        {
            List<string> registered = CDataManager_TinFilenames(dataManager);
            foreach (string file in UnusedTinFiles(dataManager))
                if (!registered.Contains(file) && System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            UnusedTinFiles(dataManager).Clear();
        }

        private static List<string> UnusedTinFiles(CDataManager* dataManager)
        {
            if (!NativeRecord.Has(dataManager, "UnusedTinFiles"))
                NativeRecord.Set(dataManager, "UnusedTinFiles", new List<string>());
            return NativeRecord.Get<List<string>>(dataManager, "UnusedTinFiles");
        }
    }
}
