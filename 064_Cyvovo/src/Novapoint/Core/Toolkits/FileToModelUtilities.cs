using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    public class FileToModelUtilities
    {
        public static string BrowseFile(string filter)
        {
            string retValue = string.Empty;
            FileHandlingPolicies fileHandler = new FileHandlingPolicies(ServiceManager.Instance);
            OpenFileDialog openDlg = fileHandler.CreateAndConfigureOpenDialogForFilesOnly(filter, true);
            DialogResult dlgResult = openDlg.ShowDialog();
            if (IsDlgResultOk(dlgResult))
            {
                retValue = openDlg.FileName;
            }
            return retValue;
        }

        public static bool SelectFileAndAdapter(out Collection<string> files, out ImExNovapointFormatAdapterBase adapter)
        {
            adapter = null;
            FileHandlingPolicies fileHandler = new FileHandlingPolicies(ServiceManager.Instance);
            OpenFileDialog openDlg = fileHandler.CreateAndConfigureOpenDialogForFilesOnly(null, false);
            DialogResult dlgResult = openDlg.ShowDialog();
            if (IsDlgResultOk(dlgResult))
            {
                files = new Collection<string>(openDlg.FileNames);
                adapter = fileHandler.FindSelectedAdapter() as ImExNovapointFormatAdapterBase;
                if (adapter != null)
                {
                    return true;
                }
            }
            else
            {
                files = new Collection<string>();
            }
            return false;
        }

        private static bool IsDlgResultOk(DialogResult dlgResult)
        {
            bool retValue = true;
            if (dlgResult == DialogResult.Cancel)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.OpenFileCancelledText);
                retValue = false;
            }
            else if (dlgResult != DialogResult.OK)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.NoFileSelected);
                retValue = false;
            }
            return retValue;
        }

        public static bool EvaluateFileFormat(ImExNovapointFormatAdapterBase adapter, ref Collection<string> files)
        {
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (adapter.HasFormatCheck())
            {
                files = GetFilesOfCorrectFormat(adapter, files);
                if (files.Count == 0)
                {
                    userLog.Error(Resources.InvalidFileFormatSelected);
                    return false;
                }
            }
            return true;
        }

        public static Collection<string> GetFilesOfCorrectFormat(ImExNovapointFormatAdapterBase adapter, Collection<string> files)
        {
            using (ImExFormatReaderBase reader = adapter.CreateReader())
            {
                Collection<string> correctFiles = new Collection<string>();
                IEnumerable<string> intermediate = files.Where(reader.PreCheckFileFormat);
                foreach (string str in intermediate)
                {
                    correctFiles.Add(str);
                }
                return correctFiles;
            }
        }

        public static bool EvaluateCRS(
          string fileName,
          ImExFormatAdapterBase adapter,
          ref CrsOptions options,
          ref ICrsData fileCrs)
        {
            CrsImportSetting crsImportSetting = new CrsImportSetting(new CrsOptions());
            fileCrs = new CrsData();
            Collection<string> strings = new Collection<string>() { fileName };
            ImExProcessStatus processStatus = crsImportSetting.GetCrsFromUserOrFile(ref fileCrs, adapter, strings, false);
            options = crsImportSetting.GetCrsOptions() as CrsOptions;
            return processStatus == ImExProcessStatus.Success;
        }

        public static bool EvaluateFileVersion(ImExNovapointFormatAdapterBase adapter, ref Collection<string> files)
        {
            if (adapter.CanPreReadVersion())
            {
                ImExProcessStatus processStatus;
                string correctVersion = GetVersionFromFile(adapter, files.First(), out processStatus);
                if (processStatus != ImExProcessStatus.Success)
                {
                    return false;
                }
                if (files.Count > 1)
                {
                    files = GetFilesOfCorrectVersion(files, correctVersion, adapter);
                }
                return true;
            }
            return true;
        }

        public static string GetVersionFromFile(
          ImExNovapointFormatAdapterBase adapter,
          string file,
          out ImExProcessStatus status)
        {
            status = ImExProcessStatus.Success;
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                using (ImExFormatReaderBase reader = adapter.CreateReader())
                {
                    string version = reader.PreReadVersion(file, adapter.SupportedReaderVersions);
                    if (adapter.SupportedReaderVersions != null && adapter.SupportedReaderVersions.Count > 0)
                    {
                        if (!adapter.SupportedReaderVersions.Contains(version.ToLower()) && !adapter.SupportedReaderVersions.Contains(version.ToUpper()))
                        {
                            userLog.ErrorFormat(Resources.VersionNotSupported, version, file);
                            status = ImExProcessStatus.Fail;
                            return version;
                        }
                    }
                    else if (version == string.Empty && adapter.SupportedFormatName == "DBS")
                    {
                        userLog.ErrorFormat(Resources.FailedToReadFile, file);
                        status = ImExProcessStatus.Fail;
                        return version;
                    }

                    return version;
                }
            }
            catch (QuadriModelException ex)
            {
                log.Error((object)"Exception in GetVersionFromFile", (Exception)ex);
                userLog.FatalFormat(Resources.UnableToAccessFile, file);
                status = ImExProcessStatus.FatalError;
            }
            return string.Empty;
        }

        public static Collection<string> GetFilesOfCorrectVersion(
          Collection<string> files,
          string correctVersion,
          ImExNovapointFormatAdapterBase adapter)
        {
            Collection<string> collection = new Collection<string>();
            int num = 0;
            foreach (string file in files)
            {
                ++num;
                if (num == 1)
                {
                    collection.Add(file);
                }
                else
                {
                    ImExProcessStatus status;
                    string version = GetVersionFromFile(adapter, file, out status);
                    if (status == ImExProcessStatus.Fail)
                    {
                        if (adapter.SupportedFormatName == "QuadriModel" || adapter.SupportedFormatName == "QuadriDCM")
                        {
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                .FatalFormat(Resources.VersionDoesNotMatch, files.First());
                            continue;
                        }
                    }
                    if (version == correctVersion)
                    {
                        collection.Add(file);
                    }
                    else
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                            .WarnFormat(Resources.IllegalFileVersion, version, correctVersion, file);
                    }
                }
            }
            return collection;
        }

        public static bool ReadFiles(
          Collection<string> files,
          ImExNovapointFormatAdapterBase adapter,
          ReadOptionsBase readOptions,
          QuadriModel model)
        {
            string selectedVersion = string.Empty;
            ImExProcessStatus status;
            if (readOptions == null)
            {
                readOptions = (ReadOptionsBase)adapter.CreateReaderOptions(selectedVersion);
                string file = files.First<string>();
                readOptions.FileInfo = new FileInfo(file);
                readOptions.Files = files.Select<string, FileInfo>(f => new FileInfo(f)).ToList<FileInfo>();
                readOptions.PhaseValueList = FileHandlingPolicies.ReadPhaseValueList();
                readOptions.OptionsFileName = adapter.OptionsFileName;
                readOptions.DisplayName = adapter.DisplayName;
            }
            readOptions.SelectedVersion = GetVersionFromFile(adapter, files.First(), out status);
            FileHandlingPolicies fileHandler = new FileHandlingPolicies(ServiceManager.Instance);
            model.BeginBatchUpdate();
            bool success = fileHandler.OpenFilesGenericWithProgress(ref files, adapter, readOptions, ref model);
            model.EndBatchUpdate();
            return success;
        }

        public static bool PerformTransformation(ref QuadriModel transformModel, ref CrsOptions crsOptions)
        {
            CoordinateOperationsManager cOMgr = CoordinateOperationsManager.Instance();
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            CoordinateSystemID crs = ((QuadriProjectBase)transformModel.Project).CRS;
            ICrsData toCrs = crsOptions.ToCrs;
            List<CoordinateOperation> coordinateOperationList = cOMgr.FindCoordinateOperations(crs, toCrs);
            if (coordinateOperationList.Count == 0)
            {
                userLog.FatalFormat(Resources.NoSuitableTransformation, (object)crs, (object)toCrs);
                crsOptions.TransformationFailed = true;
                return false;
            }
            string message = string.Format(Resources.CoordinateOperationStarted, (object)crs, (object)toCrs);
            userLog.Info((object)message);
            try
            {
                if (((QuadriProjectBase)transformModel.Project).TryCoordinateOperation(coordinateOperationList[0]) > 0)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                userLog.Error((object)Resources.TransformationFailed);
                transformModel = (QuadriModel)null;
                crsOptions.TransformationFailed = true;
                ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.WarnFormat("Exception! Import aborted - {0}", ex.Message);
                return false;
            }
            crsOptions.TransformationCompleted = true;
            userLog.Info((object)Resources.CoordinateOperationEnded);
            return true;
        }

        public static bool CopyModel(
          QuadriModel sourceModel,
          QuadriModel destinationModel,
          IList<int> selectedTaskIds = null)
        {
            List<int> newNetElements = new List<int>();
            destinationModel.Project.AutomaticValidation = false;
            destinationModel.BeginUpdate();
            bool success = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Indeterminate | ProgressFlags.Cancelable | ProgressFlags.PopupWhenShowing, (WorkerDelegate)(progressItem =>
           {
               string message = string.Format(Resources.CopyModel_Source_To_Destination, (object)sourceModel.Name, (object)destinationModel.Name);
               progressItem.SetMessage(message);
               QuadriModelCopyArgs copyArgs = SetCopyArgs(sourceModel, selectedTaskIds);
               ITaskFolder taskRoot = destinationModel.TaskRoot;
               QuadriFeatureSet copySet = destinationModel.CopyModel(sourceModel, taskRoot, (List<int>)newNetElements, copyArgs);
               progressItem.SetMessage(Resources.CopyModel_Validating);
               destinationModel.Project.ValidateDataSet(false, true);
               return copySet != null;
           }));
            destinationModel.EndUpdate();
            destinationModel.Project.AutomaticValidation = true;
            return success;
        }

        public static QuadriModelCopyArgs SetCopyArgs(QuadriModel model, IList<int> selectedTaskIds = null)
        {
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs()
            {
                SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.CopySelected,
                AttributeMergeMethod = QuadriModelCopyArgs.MergeAttributePolicy.None,
                SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.CopyAsNew
            };
            IQuery query = null;
            if (selectedTaskIds == null)
            {
                query = new QuadriFeatureQuery() { SelectAll = true };
            }
            else
            {
                QuadriSelection selection = new QuadriSelection(model.ModelId);
                selection.ChoosenTaskDefinitionIds.AddRange(selectedTaskIds);
                selection.FeatureQuery.SelectAll = true;
                selection.NetElementQuery.SelectAll = true;
                query = selection;
            }
            copyArgs.SelectedQuadriFeatures = (QuadriFeatureSet)model.RunQueryInMemory(query);
            copyArgs.UseSelection = true;
            copyArgs.MatchByName = true;
            if (selectedTaskIds == null)
            {
                copyArgs.SelectedTaskIds = new Collection<int>();
                foreach (QuadriTaskType taskType in model.TaskTree.TaskIndex.All)
                {
                    QuadriTaskDefinition taskDefinition = taskType as QuadriTaskDefinition;
                    if (taskDefinition?.TaskTypeTag != "ProjectRoot")
                    {
                        copyArgs.SelectedTaskIds.Add(taskType.TaskTypeID);
                    }
                }
            }
            else
            {
                copyArgs.SelectedTaskIds = new Collection<int>(selectedTaskIds);
            }
            return copyArgs;
        }
    }
}
