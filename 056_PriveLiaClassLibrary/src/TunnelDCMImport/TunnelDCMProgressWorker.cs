/*
 * Runs one tunnel data import as a progress job. Execute picks an action from the file type, the
 * category of the target task and an import keyword, then loads a geometry file, imports blast
 * rounds from a diary, writes a diary, or creates scanner data tasks. Short messages are gathered
 * in m_Err, longer forms in m_ExtErr and codes from the structure in m_ErrCodes, and callers read
 * them through the DCMImport properties after Execute. The blast import depends on an earlier
 * geometry import with action 2 having stored the task's import path.
 */
using Novapoint.Environment.Wrapper;
using PriveLiaClassLibrary.Interfaces;
using structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace PriveLiaClassLibrary.TunnelDCMImport
{
    public class TunnelDCMProgressWorker : ProgressWorkerBase
    {
        /// <summary>
        /// Action codes returned by ActionFromInputs; the switch in Execute matches the same
        /// numbers written as literals, so both must change together. Code 0 means the inputs name
        /// no valid action, and the message from ActionFromInputs is reported instead.
        /// </summary>
        private const int INVALID = 0;
        private const int DESIGN = 1;
        private const int GEOROK = 2;
        private const int BLASTS = 3;
        private const int DIARY = 4;
        private const int SCANNERDATA = 5;
        private string m_GUID;
        private string m_DataFile;
        /// <summary>
        /// Keyword compared with 4, 5 and 6 in ActionFromInputs.
        /// </summary>
        private int m_ImportKeyword;
        private string m_TaskType;
        /// <summary>
        /// Created empty in the constructor and only appended or prepended to by this class, so
        /// running Execute twice on one instance accumulates messages.
        /// </summary>
        private System.Collections.ArrayList m_Err;
        private System.Collections.ArrayList m_ExtErr;
        private System.Collections.ArrayList m_ErrCodes;

		/// <summary>
		/// Stores the inputs only; all the work happens in Execute.
		/// </summary>
		public TunnelDCMProgressWorker(string sTunnelTaskGUID, string sDataFile, string sFileType, int iKeyWord)
        {
            this.m_GUID = sTunnelTaskGUID;
            this.m_DataFile = sDataFile;
            this.m_Err = new System.Collections.ArrayList();
            this.m_ExtErr = new System.Collections.ArrayList();
            this.m_ErrCodes = new System.Collections.ArrayList();
            this.m_TaskType = sFileType;
            this.m_ImportKeyword = iKeyWord;
        }

        public override void Execute()
        {
            // Sets the thread UI culture from the environment so resource strings come out in the
            // user's language; an unknown culture name throws, is caught, and the thread keeps its
            // current culture.
            string uiCultureName = NpEnviro.GetUICultureName();
            if (uiCultureName != "")
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCultureName);
                }
                catch (Exception ex)
                {
                    ex.GetType();
                }
            }
            // The task category is matched against 24, 36 and 37 in ActionFromInputs.
            int taskCategory = Structure.GetTaskCategory(this.m_GUID);
            // sMessage carries the text that is reported when the action is 0.
            int num1 = this.ActionFromInputs(this.m_TaskType, taskCategory, this.m_ImportKeyword, out string sMessage);
            // A negative value means the file type is neither "Project" nor "Unknown" and no table
            // entry matched.
            if (num1 < 0)
            {
                string str = Properties.Resources.strErrBatchActionInvalid;
                this.m_Err.Add((object)str);
                this.m_ExtErr.Add((object)str);
            }
            else
            {
                // Geometry files get their own status text whatever the action; otherwise actions
                // 4 and 3 get theirs, and every other action, including 0 and 5, shows the generic
                // text.
                if (this.m_TaskType == "TunnelGeometry")
                    Callback.Message = Properties.Resources.strBuildingTunnelModelFromGeometryFile;
                else
                    Callback.Message = num1 != 4 ? (num1 != 3 ? Properties.Resources.strBuildXFiles : Properties.Resources.strLoadingRoundsFromDiaryFile) : Properties.Resources.strBuildingDiaryFromDiaryFile;
                ArrayList objarr = new ArrayList();
                // The data file's folder becomes the import repository; the blast import later
                // replaces it with the folder of the stored import path.
                string path = Path.GetDirectoryName(this.m_DataFile);
                Structure.SetImportRepository(path);
                // The diary action builds its Structure with the argument 37, and the other
                // actions use the default constructor.
                Structure structure = num1 == 4 ? new Structure(37) : new Structure();
                switch (num1)
                {
                    // Design and geology geometry imports share this branch; only action 2 records
                    // the import path afterwards.
                    case 1:
                    case 2:
                        structure.SetDCMFlags(1);
                        if (!structure.LoadStructure(this.m_GUID, this.m_DataFile, objarr, false, out int _, 0))
                        {
                            string str = Properties.Resources.strErrUnableToImport;
                            this.m_Err.Add((object)str);
                            this.m_ExtErr.Add((object)str);
                            break;
                        }
                        if (string.Compare(structure.GetGeometryFileVersion(), "3.1") < 0)
                            structure.GetRefLinePtr(1).ConvertTaskVersion_DoubleDigit(1, 1);
                        Callback.Message = Properties.Resources.strWritingModelData;
                        structure.SetDCMFlags(1);
                        // DCM flag 1 is set again right before the write.
                        structure.WriteXML("");
                        structure.GetErrorMessages(this.m_Err, this.m_ExtErr);
                        structure.GetErrorCodes(this.m_ErrCodes);
                        // An Int32 as the first element filled in by LoadStructure adds the
                        // warning to check the registration's tunnel task connection.
                        if (objarr.Count >= 1 && objarr[0].GetType().ToString() == "System.Int32")
                        {
                            this.m_Err.Add((object)Properties.Resources.strVerifyYouConnectedTheRegistrationToTheCorrectTunnelTask);
                            this.m_ExtErr.Add((object)Properties.Resources.strVerifyYouConnectedTheRegistrationToTheCorrectTunnelTask);
                        }
                        if (num1 != 2)
                            break;
                        // Stores the data file as this task's import path; the blast action reads
                        // it back through GetImportPath.
                        Structure.SetImportPath(this.m_GUID, this.m_DataFile);
                        break;
                    case 3:
                        // The existing task is loaded by its GUID alone; the data file here is the
                        // diary, not a structure file.
                        if (!structure.LoadStructure(this.m_GUID, objarr, ref sMessage, out int _, null, 0))
                        {
                            string str = $"{Properties.Resources.strUnableToLoadTaskWithGuid} {this.m_GUID}.";
                            this.m_Err.Add((object)str);
                            this.m_ExtErr.Add((object)str);
                            break;
                        }
                        RefLine refLinePtr1 = structure.GetRefLinePtr(1);
                        if (refLinePtr1.GetHasRounds())
                        {
                            string str = Properties.Resources.strErrBlastImportOverExisting;
                            this.m_Err.Add((object)str);
                            this.m_ExtErr.Add((object)str);
                            break;
                        }
                        string importPath = Structure.GetImportPath(this.m_GUID);
                        // A blank path means no geometry import with action 2 has been run for
                        // this task.
                        if (importPath.Trim() == "")
                        {
                            string str = Properties.Resources.strNoImportPathFound;
                            this.m_Err.Add((object)str);
                            this.m_ExtErr.Add((object)str);
                            break;
                        }
                        string directoryName1 = Path.GetDirectoryName(importPath);
                        Structure.SetImportRepository(directoryName1);
                        Diary diary = new Diary();
                        diary.Load(this.m_DataFile, (RefLine)null);
                        structure.SetDCMFlags(1);
                        // Faces are transferred before rounds.
                        structure.TransferFacesFromDiary(diary);
                        structure.TransferRoundsFromDiary(diary);
                        // Rounds partly outside the allowed chainages become warnings in m_Err
                        // only, and the write still goes ahead.
                        foreach (string str in structure.ValidateOutOfRangeRounds())
                            this.m_Err.Add((object)string.Format(Properties.Resources.strTheRound_XX_IsPartlyOutsideTheAllowedChainages, (object)str));
                        Callback.Message = Properties.Resources.strWritingRoundToDCM;
                        // Adds flag 4 to the current flags, so the flag 1 set above stays on.
                        structure.SetDCMFlags(structure.GetDCMFlags() | 4);
                        structure.WriteXML("");
                        structure.GetErrorMessages(this.m_Err, this.m_ExtErr);
                        break;
                    case 4:
                        // The diary is written on its own, without loading a structure: it is
                        // marked as importing, given the task GUID, and the task is reserved
                        // before the write.
                        Diary d = new Diary();
                        d.Load(this.m_DataFile, (RefLine)null);
                        d.Importing = true;
                        d.SetDiaryGUID(this.m_GUID);
                        Structure.SetReservationStatus(this.m_GUID, true);
                        Callback.Message = Properties.Resources.strWritingDiaryDataToDCM;
                        d.WriteXML("");
                        break;
                    case 5:
                        if (!structure.LoadStructure(this.m_GUID, this.m_DataFile, objarr, false, out int _, 4))
                        {
                            string str = Properties.Resources.strUnableToImportTunnelFile + this.m_DataFile + "\".";
                            this.m_Err.Add((object)str);
                            this.m_ExtErr.Add((object)str);
                            break;
                        }
                        PointCloudImport.TunnelFormatManagerConfigurator.InitManager(new PointCloudImport.FormatCommandManager());
                        string subDir = "\\Tunnel\\Config\\TextFormatScripts";
                        // Script files are looked for first in this folder under the user data
                        // path.
                        string format = NpEnviro.GetUserDataPath() + subDir;
                        RefLine refLinePtr2 = structure.GetRefLinePtr(1);
                        // A missing reference line ends the action without any message.
                        if (refLinePtr2 == null)
                            break;
                        List<ScannedData> allScannedData = refLinePtr2.GetAllScannedData(true);
                        if (allScannedData.Count < 1)
                        {
                            this.m_Err.Add((object)Properties.Resources.strNoScannerDataInFile);
                            this.m_ExtErr.Add((object)Properties.Resources.strNoScannerDataInFile);
                            break;
                        }
                        // Each item is handled on its own; an error for one item is recorded and
                        // the loop moves on to the next.
                        foreach (ScannedData scannedData in allScannedData)
                        {
                            // A fresh property list is built for each item, starting with the
                            // connected task's type id.
                            List<KeyValuePair<string, string>> kvplist = new List<KeyValuePair<string, string>>();
                            long taskTypeId = Structure.GetTaskTypeId(this.m_GUID);
                            kvplist.Add(new KeyValuePair<string, string>("ConnectedTunnelTask", taskTypeId.ToString()));
                            ArrayList fileScriptPairsWithStatus1 = new ArrayList();
                            ArrayList fileScriptPairsWithStatus2 = new ArrayList();
                            // Only the NOT_VERIFIED pairs feed the validity check, and any such
                            // pair blocks this item.
                            scannedData.GetFileScriptPairsWithStatus(FileScriptPair.FileVerified.NOT_VERIFIED, fileScriptPairsWithStatus1);
                            scannedData.GetFileScriptPairsWithStatus(FileScriptPair.FileVerified.FAILED, fileScriptPairsWithStatus2);
                            string validityMessage = this.CheckScannerDataFileValidity(fileScriptPairsWithStatus1, fileScriptPairsWithStatus2, format, scannedData.ScannerName);
                            if (validityMessage.Length > 0)
                            {
                                this.m_Err.Add((object)validityMessage);
                                this.m_ExtErr.Add((object)validityMessage);
                            }
                            else
                            {
                                // The result file must exist on disk before a task is created.
                                if (!File.Exists(scannedData.ResultFileName))
                                {
                                    string str = string.Format(Properties.Resources.strErrCanNotFindResultFile, (object)scannedData.ResultFileName, (object)scannedData.ScannerName);
                                    this.m_Err.Add((object)str);
                                    this.m_ExtErr.Add((object)str);
                                }
                                else
                                {
                                    // Creates a task of type 35 under the current task, then
                                    // stores its GUID on the item and reserves it.
                                    string taskType = Structure.CreateTask(scannedData.ScannerName, 35, this.m_GUID);
                                    scannedData.TaskGuid = taskType;
                                    Structure.SetReservationStatus(taskType, true);
                                    // The folder is the model path followed directly by the
                                    // decoded GUID in braces, with no separator added between
                                    // them.
                                    string path1 = string.Format("{0}{{{1}}}", Structure.GetCurrentModelPath(), DecodeBase64GUID(taskType));
                                    Directory.CreateDirectory(path1);
                                    // Numbers are written with the invariant culture, so decimals
                                    // always use a point whatever the UI culture is.
                                    kvplist.Add(new KeyValuePair<string, string>("FromChainage", scannedData.FromChainage.ToString((IFormatProvider)CultureInfo.InvariantCulture)));
                                    kvplist.Add(new KeyValuePair<string, string>("ToChainage", scannedData.ToChainage.ToString((IFormatProvider)CultureInfo.InvariantCulture)));
                                    kvplist.Add(new KeyValuePair<string, string>("VerticalRoadReferenceOffset", scannedData.VerticalRoadReferenceOffset.ToString((IFormatProvider)CultureInfo.InvariantCulture)));
                                    kvplist.Add(new KeyValuePair<string, string>("MaxAllowedTriangleLength", scannedData.MaxAllowedTriangleLength.ToString((IFormatProvider)CultureInfo.InvariantCulture)));
                                    kvplist.Add(new KeyValuePair<string, string>("PointIntervalAroundChainage", scannedData.PointIntervalAroundChainage.ToString((IFormatProvider)CultureInfo.InvariantCulture)));
                                    byte alpha1 = scannedData.PointsColor.A;
                                    byte r1 = scannedData.PointsColor.R;
                                    byte g1 = scannedData.PointsColor.G;
                                    byte b1 = scannedData.PointsColor.B;
                                    kvplist.Add(new KeyValuePair<string, string>("PointsColor", Color.FromArgb((int)alpha1, (int)b1, (int)g1, (int)r1).ToString()));
                                    byte alpha2 = scannedData.SectionColor.A;
                                    byte r2 = scannedData.SectionColor.R;
                                    byte g2 = scannedData.SectionColor.G;
                                    byte b2 = scannedData.SectionColor.B;
                                    kvplist.Add(new KeyValuePair<string, string>("SectionColor", Color.FromArgb((int)alpha2, (int)r2, (int)g2, (int)b2).ToString()));
                                    kvplist.Add(new KeyValuePair<string, string>("IsActive", scannedData.IsActive ? "True" : "False"));
                                    kvplist.Add(new KeyValuePair<string, string>("OutputFile", scannedData.ResultFileName));
                                    HashSet<string> stringSet = new HashSet<string>();
                                    string destFileName = "";
                                    StringBuilder stringBuilder = new StringBuilder();
                                    foreach (FileScriptPair allInputFile in scannedData.GetAllInputFiles())
                                    {
                                        // Each input is copied into the task folder by file name,
                                        // overwriting; a file with the same name from another
                                        // folder replaces the earlier copy.
                                        destFileName = Path.Combine(path1, Path.GetFileName(allInputFile.FileName));
                                        File.Copy(allInputFile.FileName, destFileName, true);
                                        System.IO.FileAttributes attributes = File.GetAttributes(destFileName);
                                        // XOR clears the read-only bit; it runs only when the bit
                                        // is set, so it never sets it.
                                        if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                                            File.SetAttributes(destFileName, attributes ^ System.IO.FileAttributes.ReadOnly);
                                        // The joined paths end with the separator too; for
                                        // example, files a and b give "a|$:|b|$:|".
                                        stringBuilder.AppendFormat("{0}|$:|", (object)destFileName);
                                        // One property per input pairs the copied path with its
                                        // script name.
                                        kvplist.Add(new KeyValuePair<string, string>("InputPointFilesAndScripts", $"{destFileName}|$:|{allInputFile.ScriptName}"));
                                        bool flag1 = false;
                                        // Scripts are looked for in the user script folder, then
                                        // the input file's folder, then the result file's folder;
                                        // if none has ScriptName.xml, an error is recorded but the
                                        // item continues.
                                        string path2 = Path.Combine(format, allInputFile.ScriptName + ".xml");
                                        if (!(flag1 = File.Exists(path2)))
                                        {
                                            path2 = Path.Combine(Path.GetDirectoryName(allInputFile.FileName), allInputFile.ScriptName + ".xml");
                                            if (!(flag1 = File.Exists(path2)))
                                            {
                                                path2 = Path.Combine(Path.GetDirectoryName(scannedData.ResultFileName), allInputFile.ScriptName + ".xml");
                                                if (!(flag1 = File.Exists(path2)))
                                                {
                                                    this.m_Err.Add((object)string.Format(Properties.Resources.strErrCanNotFindScriptFile, (object)allInputFile.ScriptName));
                                                    this.m_ExtErr.Add((object)string.Format(Properties.Resources.strErrCanNotFindScriptFile, (object)allInputFile.ScriptName));
                                                }
                                            }
                                        }
                                        // The set keeps one entry per script path, so a script
                                        // shared by several inputs is copied only once.
                                        if (flag1)
                                            stringSet.Add(path2);
                                    }
                                    kvplist.Add(new KeyValuePair<string, string>("InputFiles", stringBuilder.ToString()));
                                    foreach (string str in stringSet)
                                    {
                                        if (File.Exists(str))
                                        {
                                            destFileName = Path.Combine(path1, Path.GetFileName(str));
                                            File.Copy(str, destFileName, true);
                                            System.IO.FileAttributes attributes = File.GetAttributes(destFileName);
                                            if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                                                File.SetAttributes(destFileName, attributes ^ System.IO.FileAttributes.ReadOnly);
                                            // Each copied script gets its own ScriptFiles entry.
                                            kvplist.Add(new KeyValuePair<string, string>("ScriptFiles", destFileName));
                                        }
                                    }
                                    // The properties are written to the task before its feature is
                                    // made.
                                    Structure.SetTaskDefinitionProperties(taskType, kvplist);
                                    scannedData.MakeTaskFeature(taskType);
                                }
                            }
                        }
                        break;
                    // Action 0 reports the reason chosen by ActionFromInputs.
                    case 0:
                        this.m_Err.Add((object)sMessage);
                        this.m_ExtErr.Add((object)sMessage);
                        break;
                }
            }
        }

        /// <summary>
        /// When bFront is true, both messages go to the head of their lists, ahead of those added
        /// by Execute.
        /// </summary>
        public void AddErrorMessage(string sMsg, string sExtMsg, bool bFront)
        {
            if (bFront)
            {
                this.m_Err.Insert(0, (object)sMsg);
                this.m_ExtErr.Insert(0, (object)sExtMsg);
            }
            else
            {
                this.m_Err.Add((object)sMsg);
                this.m_ExtErr.Add((object)sExtMsg);
            }
        }

        /// <summary>
        /// Puts each path from aFSP on its own indented line and returns the formatted error for
        /// the scanner, or an empty string when aFSP is empty.
        /// </summary>
        private string CheckScannerDataFileValidity(
          ArrayList aFSP,
          ArrayList aVFSP,
          string sRoot,
          string sScannerName)
        {
            StringBuilder stringBuilder1 = new StringBuilder();
            for (int index = 0; index < aFSP.Count; ++index)
                stringBuilder1.Append("  " + (((FileScriptPair)aFSP[index]).FileName + "\r\n"));
            return stringBuilder1.Length == 0 ? "" : string.Format(Properties.Resources.strErrScannerDataItemHasInvalidFilePath, (object)sScannerName, (object)stringBuilder1.ToString());
        }

        /// <summary>
        /// Maps the inputs to an action code and a message. Keyword 6 returns 5 at once. Otherwise
        /// the file type picks a plane of the tables ("TunnelGeometry" 0, "Diary" 1), the category
        /// a row (24, 36, 37) and the keyword a column (4, 5); numArray3 gives the code and
        /// strArray2 the message at the same position. For example, "Diary", 36, 5 gives 3 with
        /// "OK", and "TunnelGeometry", 37, 4 gives 0 with strArray[1].
        /// </summary>
        private int ActionFromInputs(string sFileType, int iTaskType, int iImportType, out string sMessage)
        {
            // Repeats the culture setup from Execute so the message strings below load in the same
            // language.
            string uiCultureName = NpEnviro.GetUICultureName();
            if (uiCultureName != "")
            {
                try
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCultureName);
                }
                catch (Exception ex)
                {
                    ex.GetType();
                }
            }
            // Message texts that the lookup table below refers to by index.
            string[] strArray = new string[9]
                {
                    Properties.Resources.ImportInvalidConfig0,
                    Properties.Resources.ImportInvalidConfig1,
                    Properties.Resources.ImportInvalidConfig2,
                    Properties.Resources.ImportInvalidConfig3,
                    Properties.Resources.ImportInvalidConfig4,
                    Properties.Resources.ImportInvalidConfig5,
                    Properties.Resources.ImportInvalidConfig6,
                    Properties.Resources.ImportInvalidConfig7,
                    Properties.Resources.ImportInvalidConfig8
                };
            string[] strArray1 = new string[2] { "TunnelGeometry", "Diary" };
            int[] numArray1 = new int[3] { 24, 36, 37 };
            int[] numArray2 = new int[2] { 4, 5 };
            int num1 = 0;
            string[][][] strArray2 = new string[2][][]
            {
                new string[3][]
                {
                  new string[2] { "OK", strArray[0] },
                  new string[2] { "OK", strArray[0] },
                  new string[2] { strArray[1], strArray[2] }
                },
                new string[3][]
                {
                  new string[2] { strArray[3], strArray[4] },
                  new string[2] { strArray[5], "OK" },
                  new string[2] { "OK", strArray[6] }
                }
            };
            int[][][] numArray3 = new int[2][][]
            {
                new int[3][]
                {
                  new int[2] { 1, 0 },
                  new int[2] { 2, 0 },
                  new int[2]
                },
                new int[3][]
                {
                  new int[2],
                  new int[2] { 0, 3 },
                  new int[2] { 4, 0 }
                }
            };
            // Defaults for when no entry matches: "Project" and "Unknown" give 0 with their own
            // message, and any other type gives -1 with Config9.
            sMessage = Properties.Resources.ImportInvalidConfig9;
            if (sFileType == "Project")
                sMessage = Properties.Resources.ImportInvalidConfig7;
            else if (sFileType == "Unknown")
                sMessage = Properties.Resources.ImportInvalidConfig8;
            else
                num1 = -1;
            // Keyword 6 skips the table and leaves sMessage at its default.
            if (iImportType == 6)
                return 5;

            int index1 = 0;
            while (index1 < strArray1.Length)
            {
                if (!(sFileType != strArray1[index1]))
                {
                    int index2 = 0;
                    while (index2 < numArray1.Length)
                    {
                        if (iTaskType == numArray1[index2])
                        {
                            int index3 = 0;
                            while (index3 < numArray2.Length)
                            {
                                if (iImportType == numArray2[index3])
                                {
                                    sMessage = strArray2[index1][index2][index3];
                                    int num2 = numArray3[index1][index2][index3];
                                    return num2;
                                }
                                ++index3;
                            }
                        }
                        ++index2;
                    }
                }
                ++index1;
            }
            // Known file types whose category or keyword is not in the tables also end here.
            return num1;
        }

        /// <summary>
        /// These return the live lists held by the worker, not copies.
        /// </summary>
        public ArrayList DCMImportErrMsg => this.m_Err;

        public ArrayList DCMImportExtErrMsg => this.m_ExtErr;

        public ArrayList DCMImportErrCodes => this.m_ErrCodes;

        /// <summary>
        /// Returns the Guid.Empty text for null or empty input, for text that is not valid base64,
        /// or for a byte count the Guid constructor rejects, since it needs exactly 16 bytes.
        /// </summary>
        private static string DecodeBase64GUID(string base64GUID)
        {
            string empty1 = Guid.Empty.ToString();
            if (string.IsNullOrEmpty(base64GUID))
                return empty1;
            try
            {
                byte[] b = Convert.FromBase64String(base64GUID);
                if (b.Length != 0)
                    return new Guid(b).ToString();
            }
            catch (Exception)
            {
            }
            return empty1;
       }
     }
}
