// Stand-in for the native tunnel structure library: what the import of tunnel files into tasks of the
// model asks of a structure, its reference lines, diaries and scanner data (a structure tied to a
// task, the version of the file it was read from, the errors found reading it, rounds outside a
// line's chainages, scanner data made a task's feature).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public static unsafe partial class NativeMethods
    {
        /// <summary>The error code of a tunnel file naming a file that is not there.</summary>
        public const int TUNNEL_REFERENCES_FILE_ERROR = 1;

        /// <summary>
        /// Ties the structure to a task of the active model: writing it without a file name then
        /// writes the task's structure.
        /// </summary>
        public static void CStructure_BindToTask(CStructure* structure, string taskGuid)
        {
            string file = Module1.GetTaskStructureFile(taskGuid);
            if (file != "")
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            NativeRecord.Set(structure, "TaskGUID", taskGuid ?? "");
            NativeRecord.Set(structure, "GeometryFile", file);
        }

        /// <summary>
        /// The version of the library that wrote the file the structure was read from ("" for a file
        /// that does not say).
        /// </summary>
        public static string CStructure_GetFileVersion(CStructure* structure) => NativeRecord.Get<string>(structure, "FileVersion") ?? "";

        /// <summary>
        /// The errors found when the structure was read, each its code followed by its arguments.
        /// </summary>
        public static List<string[]> CStructure_GetErrorCodes(CStructure* structure)
        {
            List<string[]> codes = new List<string[]>();
            foreach (string code in NativeRecord.Get<List<string>>(structure, "ErrorCodes") ?? new List<string>())
                codes.Add(code.Split('\n'));
            return codes;
        }

        /// <summary>
        /// A TUNNEL_REFERENCES_FILE_ERROR (file, scanner name) for each point file of the structure's
        /// scanner data that is not there.
        /// </summary>
        private static List<string> MissingReferencedFiles(CStructure* structure)
        {
            List<string> codes = new List<string>();
            foreach (IntPtr line in Module1.RefLines(structure).Values)
                foreach (IntPtr data in CBaseRefLine_GetElements((CBaseRefLine*)line, "CScannedData"))
                {
                    CBaseFileList* files = CBaseScannedData_GetFileList((CBaseScannedData*)data);
                    for (int i = 0; i < BFL_GetNumInputFiles(files); i++)
                    {
                        string file = FileScriptPair_GetFileName(BFL_GetInputFile(files, i));
                        if (file != "" && !File.Exists(file))
                            codes.Add(TUNNEL_REFERENCES_FILE_ERROR + "\n" + file + "\n" + CScannedData_GetScannerName((CScannedData*)data));
                    }
                }
            return codes;
        }

        /// <summary>
        /// A new error code with its arguments.
        /// </summary>
        public static CErrorCode* CErrorCode_New(int code, string[] arguments)
        {
            CErrorCode* error = NativeRecord.New<CErrorCode>();
            NativeRecord.Set(error, "Code", code);
            NativeRecord.Set(error, "Arguments", new List<string>(arguments));
            return error;
        }

        public static int CErrorCode_GetCode(CErrorCode* error) => NativeRecord.Get<int>(error, "Code");

        public static List<string> CErrorCode_GetArguments(CErrorCode* error) => NativeRecord.Get<List<string>>(error, "Arguments") ?? new List<string>();

        /// <summary>
        /// Whether the line holds blasted rounds.
        /// </summary>
        public static bool CBaseRefLine_HasRounds(CBaseRefLine* line)
        {
            List<IntPtr> rounds = NativeRecord.Get<List<IntPtr>>(line, "Rounds");
            return rounds != null && rounds.Count > 0;
        }

        /// <summary>
        /// The line's rounds reaching outside its chainage range, each as "from - to".
        /// </summary>
        public static List<string> CBaseRefLine_GetOutOfRangeRounds(CBaseRefLine* line)
        {
            List<string> outside = new List<string>();
            double from = NativeRecord.Get<double>(line, "FromChainage"), to = NativeRecord.Get<double>(line, "ToChainage");
            foreach (IntPtr round in NativeRecord.Get<List<IntPtr>>(line, "Rounds") ?? new List<IntPtr>())
            {
                double roundFrom = NativeRecord.Get<double>((void*)round, "FromChainage"), roundTo = NativeRecord.Get<double>((void*)round, "ToChainage");
                if (roundFrom < from || roundTo > to)
                    outside.Add(string.Format(CultureInfo.InvariantCulture, "{0} - {1}", roundFrom, roundTo));
            }
            return outside;
        }

        /// <summary>
        /// The task version the line's data was written for, with a two-digit minor number ("1.01");
        /// false when it already was.
        /// </summary>
        public static bool CBaseRefLine_SetTaskVersion(CBaseRefLine* line, int major, int minor)
        {
            string version = string.Format(CultureInfo.InvariantCulture, "{0}.{1:00}", major, minor);
            if (NativeRecord.Get<string>(line, "TaskVersion") == version)
                return false;
            NativeRecord.Set(line, "TaskVersion", version);
            return true;
        }

        /// <summary>
        /// Ties the diary to a task of the active model: writing it without a file name then writes
        /// the task's shift log.
        /// </summary>
        public static void CDiary_SetTaskGUID(CDiary* diary, string taskGuid)
        {
            string file = Module1.GetTaskDiaryFile(taskGuid);
            if (file != "")
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            NativeRecord.Set(diary, "TaskGUID", taskGuid ?? "");
            NativeRecord.Set(diary, "File", file);
        }

        public static string CScannedData_GetTaskGuid(CScannedData* data) => NativeRecord.Get<string>(data, "TaskGuid") ?? "";

        public static void CScannedData_SetTaskGuid(CScannedData* data, string taskGuid) => NativeRecord.Set(data, "TaskGuid", taskGuid ?? "");

        public static double CScannedData_GetFromChainage(CScannedData* data) => NativeRecord.Get<double>(data, "FromChainage");

        public static void CScannedData_SetFromChainage(CScannedData* data, double chainage) => NativeRecord.Set(data, "FromChainage", chainage);

        public static double CScannedData_GetToChainage(CScannedData* data) => NativeRecord.Get<double>(data, "ToChainage");

        public static void CScannedData_SetToChainage(CScannedData* data, double chainage) => NativeRecord.Set(data, "ToChainage", chainage);

        /// <summary>
        /// Makes the scanner data the feature of its task in the model (feature.xml in the task's
        /// folder). False when there is no such task.
        /// </summary>
        public static bool CScannedData_MakeTaskFeature(CScannedData* data, string taskGuid)
        {
            if (Module1.IsTaskInActiveModel(taskGuid) != 0)
                return false;
            new XElement("ScannerData", NativeXml.Write(data)).Save(Path.Combine(Module1.TaskFolder(taskGuid), "feature.xml"));
            CScannedData_SetTaskGuid(data, taskGuid);
            return true;
        }

        /// <summary>
        /// The scanner data that is the feature of a scanner data task (read from the task's
        /// folder, owned by the caller); null for a task with none.
        /// </summary>
        public static CScannedData* CScannedData_ReadTaskFeature(string taskGuid)
        {
            string file = Module1.IsTaskInActiveModel(taskGuid) != 0 ? "" : Path.Combine(Module1.TaskFolder(taskGuid), "feature.xml");
            if (file == "" || !File.Exists(file))
                return null;
            CScannedData* data = CScannedData_New();
            NativeXml.Read(XElement.Load(file).Element("Record"), data);
            return data;
        }
    }
}
