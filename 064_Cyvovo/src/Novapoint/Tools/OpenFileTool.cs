/*
 * Drives opening input files for import, using one shared OpenFileToolOptions object that holds
 * the adapter, file names, version, CRS data, model and status flags. DoOpenFileDialogue lets the
 * user pick files and resolves a format adapter. EvaluateAndReadFiles then checks the files
 * against earlier imports and IsLegalSelection. IsLegalSelection filters the files through
 * DoEvaluateSelectedFiles, creates the target model with SetInputModel and records the file names.
 * DoOpenFile then reads them into that model. The other methods serve re-imports and repeated
 * files: relocating missing paths, finding the import tasks that read a file, and the user's
 * choice for repeated files.
 */
using log4net;

using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Beldalio.ImExBeldalio;

namespace Cyvovo.Novapoint.Tools
{
    public class OpenFileTool : ToolBase
    {
        /// <summary>
        /// Class-wide log4net logger for diagnostic output; user-facing messages go through
        /// IUserLog instances fetched per call instead.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public OpenFileTool()

            : base(true, new OpenFileToolOptions())
        {

        }

        /// <summary>
        /// With no adapter chosen yet, activation depends only on the options being ready and the
        /// base check. With an adapter, write-only adapters and feature-service sources always
        /// block activation.
        /// </summary>
        public override bool CanActivate(ToolActivationArgs args)
        {
            ImExNovapointFormatAdapterBase adapter = Options.Adapter;
            if (adapter == null)
            {
                return Options.ReadyToOpen() && base.CanActivate(args);
            }

            if (adapter.AdapterType == ImExType.Write)
            {
                return false;
            }
            if (Options.IsFeatureService)
            {
                return false;
            }
            return Options.ReadyToOpen() && base.CanActivate(args);
        }
       
        /// <summary>
        /// Hides the base property with a typed view; the cast relies on base.Options holding the
        /// OpenFileToolOptions passed in the constructor.
        /// </summary>
        public new OpenFileToolOptions Options
        {
            get { return (OpenFileToolOptions)base.Options; }
        }

        #region Interface for MultiImport

        /// <summary>
        /// Marks the shared file arguments for manual handling; the automatic variant below differs
        /// only in the mode it sets.
        /// </summary>
        public void SetOptionsForManualImport(ref FileHandlingPolicies policy)
        {
            policy.FileArgs.Mode = FileHandlingMode.Manual;
        }

        public void SetOptionsForAutomaticImport(ref FileHandlingPolicies policy)
        {
            policy.FileArgs.Mode = FileHandlingMode.Automatic;
        }

        /// <summary>
        /// Returns the adapter for the chosen files, or null when the dialog is not confirmed, a
        /// format check fails or no Novapoint adapter matches. On success the chosen paths are
        /// written to files.
        /// </summary>
        public ImExNovapointFormatAdapterBase DoOpenFileDialogue(string dlgTitle, ref FileHandlingPolicies policy, ref Collection<string> files, string filter = null)
        {
            ImExNovapointFormatAdapterBase adapter = null;

            // A stored template filter from an earlier pick overrides the caller's filter, so
            // repeated imports keep the same format.
            if (!string.IsNullOrEmpty(Options.TemplateFilter))
            {
                filter = Options.TemplateFilter;
            }

            OpenFileDialog dlg;
            if (!string.IsNullOrEmpty(filter))
            {
                dlg = policy.CreateAndConfigureOpenDialogForFilesOnly(filter);
                dlg.Filter = filter;
            }
            else
            {
                dlg = policy.CreateAndConfigureOpenDialogForFilesOnly();
            }
            dlg.Title = dlgTitle;
            FileHandlingToolkit fileToolkit = policy.FileToolkit;

            if (dlg.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
            {
                // First check is against the filter shown in the dialog, before any adapter is
                // resolved.
                if (filter != null)
                {
                    if (!IsFileOfRequiredFormat(filter, dlg.FileNames))
                    {
                        policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                        return null;
                    }
                }

                Form mainForm = ApplicationBase.Instance.UI.MainForm;
                if (mainForm != null)
                {
                    mainForm.Refresh();
                }

                policy.SaveRecentlyUsedInfo(dlg);

                // With a filter, the adapter is looked up by that filter; otherwise it is the one
                // the user picked in the dialog's format list.
                ImExFormatAdapterBase adapterBase =
                    !string.IsNullOrEmpty(filter)
                    ? fileToolkit.AdapterManager.FindAdapterWithFilter(filter)
                    : policy.FindSelectedAdapter();

                adapter = adapterBase as ImExNovapointFormatAdapterBase;

                if (adapter == null)
                {
                    return null;
                }

                // Remembers the adapter's own filter so the next dialog opens pre-filtered.
                // Selections are then rechecked against it, because a dialog without a filter
                // accepts any extension.
                Options.TemplateFilter = adapter.Filter;
                if (adapter.Filter != null && !IsFileOfRequiredFormat(adapter.Filter, dlg.FileNames))
                {
                    policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                    return null;

                }

                files = new Collection<string>(dlg.FileNames);
                // Single-file adapters reject multi-selection by returning null, although files
                // already holds the chosen paths.
                if (!adapter.SupportMultiselect && files.Count > 1)
                {
                    m_Log.WarnFormat("Adapter don't support multi select", Array.Empty<object>());
                    MessageBox.Show("Adapter don't support multi select", ApplicationBase.Instance.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    adapter = null;
                }
            }

            return adapter;
        }

        /// <summary>
        /// Evaluates adapter and files according to the result of user selections
        /// in OpenFileDialog.
        /// </summary>
        /// <param name="adapter"></param>
        /// <param name="policy"></param>
        /// <param name="files"></param>
        public void EvaluateAndReadFiles(ImExNovapointFormatAdapterBase adapter, FileHandlingPolicies policy, Collection<string> files)
        {
            // Does nothing on a task re-run. A failed selection or read resets the options and
            // sets FatalError, except when the user cancelled the read.
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (adapter == null)
            {
                log.Warn(Resources.NoFilesSelected);
                return;
            }
            OpenFileToolOptions toolOptions = Options;
            if (Options.IsTaskReRun)
            {
                return;
            }

            // The repeated-file check runs first; IsLegalSelection, which can create a model, runs
            // only if that check lets the import continue.
            if (!ContinueWhenFilesAreRepeated(files) || !IsLegalSelection(adapter, files, policy))
            {
                //If we cannot read the files we need to reset our options.
                Options.Reset();
                //Reset template
                Options.TemplateFilter = null;
                m_Log.WarnFormat("Failed to read input files: {0}", files.Count > 0 ? string.Join(",", files) : "<no files>");
                Options.FatalError = true;
            }
            else
            {
                if (!DoOpenFile(policy))
                {
                    // A cancelled reader dialog is not treated as fatal, but the options are still
                    // reset.
                    if (!DialogCancelled(policy)) Options.FatalError = true;
                    Options.Reset();
                }
                else
                {
                    Options.AreFilesRead = true;
                    ReadFileHelper.PerformFormatSpecificEvaluation(Options);
                }

            }

        }

        /// <summary>
        /// Three cases. The same adapter as before evaluates the files and creates a model only if
        /// none exists. A new adapter with no model yet is adopted and gets a fresh model. A new
        /// adapter while a model already exists is rejected, since one model cannot mix formats.
        /// </summary>
        private bool IsLegalSelection(ImExNovapointFormatAdapterBase adapter, Collection<string> files, FileHandlingPolicies policy)
        {
            if (adapter != null && files.Count > 0)
            {
                if (Options.Adapter == adapter)
                {
                    // files is this method's own copy, so the ref update replaces it with the
                    // filtered list that is stored below.
                    ImExProcessStatus returnCode = DoEvaluateSelectedFiles(ref files, ref policy);
                    if (returnCode != ImExProcessStatus.OK)
                    {
                        return false;
                    }

                    if (Options.Model == null)
                    {
                        try
                        {
                            SetInputModel(policy);
                        }
                        catch (Exception ex)
                        {
                            m_Log.Error(ex);
                            // In this branch the exception message is also shown in the user log,
                            // not just in the debug log.
                            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(ex.Message, Array.Empty<object>());
                            return false;
                        }
                    }
                    else
                    {
                        // A model already exists, so the file list is rebuilt from this selection
                        // alone.
                        Options.Filenames.Clear();
                    }
                }
                else if (Options.Model == null)
                {
                    Options.Adapter = adapter;
                    Options.Filenames.Clear();
                    ImExProcessStatus returnCode1 = DoEvaluateSelectedFiles(ref files, ref policy);
                    if (returnCode1 != ImExProcessStatus.OK)
                    {
                        return false;
                    }

                    try
                    {
                        SetInputModel(policy);
                    }
                    catch (Exception ex)
                    {
                        m_Log.Error(ex);
                        return false;
                    }
                }
                else
                {
                    policy.FileArgs.ErrorLog.Error(Resources.InvalidFileFormatSelected);
                    return false;
                }

                // Appends only paths not already listed, so selecting a file twice keeps one
                // entry; IncFiles is set only if something was added.
                foreach (string file in files.Where(file => !Options.Filenames.Contains(file)))
                {
                    Options.Filenames.Add(file);
                    Options.IncFiles = true;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks a stored import's file paths before it is run again. QuadriDCM, connection and
        /// feature-service sources have no local files and are skipped.
        /// </summary>
        public void UpdateWithAvailableFiles(ImportProcessTaskSerializer.ReImportReadMethod readMethod)
        {
            bool fileCorrelationNeeded = false;
            Collection<string> workingListWithRelocatedFiles = null;
            OpenFileToolOptions currentOptions = Options;
            if (currentOptions.Format == "QuadriDCM")
            {
                return;
            }
            if (currentOptions.ImportFromConnection)
            {
                return;
            }
            if (currentOptions.IsFeatureService)
            {
                return;
            }
            ReImportReselectForm form = new ReImportReselectForm(currentOptions);
            foreach (string file in currentOptions.Filenames)
            {
                if (!System.IO.File.Exists(file))
                {
                    fileCorrelationNeeded = true;
                }
            }
            if (fileCorrelationNeeded)
            {
                // After the user relocates files, Filenames is rebuilt from the relocated list.
                // Paths that now exist are kept and flagged as relocated; the rest go to
                // FilesToBeDeleted with an error.
                if (form.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK)
                {
                    workingListWithRelocatedFiles = form.GetRelocatedFiles();
                    currentOptions.Filenames.Clear();
                    currentOptions.FilesToBeDeleted.Clear();
                    foreach (string file in workingListWithRelocatedFiles)
                    {
                        if (System.IO.File.Exists(file))
                        {
                            currentOptions.Filenames.Add(file);
                            currentOptions.HasRelocatedFiles = true;
                        }
                        else
                        {
                            currentOptions.FilesToBeDeleted.Add(file);
                            IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                            m_Log.ErrorFormat(Resources.FileNotFound, file);
                        }
                    }
                }
                else
                {
                    // Cancelling the relocation clears every stored path, so nothing will be read.
                    currentOptions.Filenames.Clear();
                    IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    m_Log.Warn(Resources.NoFilesFound);
                }
            }
        }

        /// <summary>
        /// Works on files in a fixed order: format filter, version filter, size confirmation, CRS
        /// setup. Files that fail a check are removed through the ref parameter. Any status other
        /// than OK stops the caller from creating a model.
        /// </summary>
        public ImExProcessStatus DoEvaluateSelectedFiles(ref Collection<string> files, ref FileHandlingPolicies policy)
        {
            ImExProcessStatus returnCode = ImExProcessStatus.OK;

            if (Options.Adapter.HasFormatCheck())
            {
                // Files not in the adapter's format are dropped; if none remain the import is
                // reported as Cancelled.
                files = FileToModelUtilities.GetFilesOfCorrectFormat(Options.Adapter, files);
                if (files.Count == 0)
                {
                    m_Log.Debug("0 files of correct format returned.. Operation canceled!");
                    return ImExProcessStatus.Cancelled;
                }
            }
              
            if (!Options.Adapter.IsQuadriImport() && Options.Adapter.CanPreReadVersion())
            {
                // The version is read from the first file only. Other files are then kept only if
                // they match it; for example, with three files where one has a different version,
                // two remain.
                Options.Version = FileToModelUtilities.GetVersionFromFile(Options.Adapter, files.First(), out returnCode);
                if (returnCode != ImExProcessStatus.OK)
                {
                    return returnCode;
                }
                if (files.Count > 1)
                {
                    files = FileToModelUtilities.GetFilesOfCorrectVersion(files, this.Options.Version, Options.Adapter);
                }
            }

            // Total size in bytes of the remaining files, used to ask the user to confirm very
            // large inputs.
            long sum = files.Select(file => new FileInfo(file)).Select(f => f.Length).Sum();
         
            if (Options.Adapter.HasLargeInputVolume(sum))
            {
                InputSizeValidationForm form = new InputSizeValidationForm(sum);
                if (form.ShowDialog() == DialogResult.Cancel)
                {
                    return ImExProcessStatus.UserCanceled;
                }
            }

            // The version pre-read can return the text "UserCanceled", which is turned into the
            // UserCanceled status here.
            if (Options.Version == "UserCanceled")
            {
                returnCode = ImExProcessStatus.UserCanceled;
            }
            else
            {
                Options.Format = Options.Adapter.SupportedFormatName;
                // A user-defined CRS with data present skips CRS detection. Otherwise a
                // destination model without a CRS sets no-CRS options, and any other case derives
                // the CRS from the files, and that result becomes the return code.
                bool hasUserDefinedCrs = Options.TransformToUserDefinedCrs && Options.UserDefinedCrsData != null;
                if (!hasUserDefinedCrs)
                {
                    OpenFileToolOptions options = Options;
                    if (CRSHelper.HasNoCrs(options.DestinationModel))
                    {
                        CRSHelper.SetFileOptionsForNoCrs(options);
                    }
                    else
                    {
                        returnCode = CRSHelper.SetCrsRelatedData(options, files);
                    }
                }
            }

            return returnCode;
        }

        /// <summary>
        /// Creates the target model once per selection. QuadriModel and QuadriDCM formats are
        /// skipped, and an existing, undisposed model is reused as is.
        /// </summary>
        public void SetInputModel(FileHandlingPolicies policy)
        {
            Cursor cursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (Options.Adapter != null && Options.Adapter.SupportedFormatName != "QuadriModel" && Options.Adapter.SupportedFormatName != "QuadriDCM")
            {
                if (Options.Model != null && !Options.Model.IsDisposed)
                {
                    //Spatial model had already been created with the first reading.
                    return;
                }
                // Adapters with a dynamic feature catalog must install or update that catalog from
                // the original files before the model is created.
                IDynamicFeatureCatalog dynamicFeatureCatalog = Options.Adapter as IDynamicFeatureCatalog;
                if (dynamicFeatureCatalog != null)
                {
                    // Reader options are attached only while the catalog is updated and are
                    // cleared again afterwards, with writer options cleared before.
                    ImExFormatAdapterOptionsBase readerOptions = Options.Adapter.CreateReaderOptions(string.Empty);
                    List<FileInfo> fileInfos = Options.OriginalFiles.Select(filename => new FileInfo(filename)).ToList();
                    readerOptions.Files = fileInfos;
                    Options.Adapter.WriterOptions = null;
                    Options.Adapter.ReaderOptions = readerOptions;
                    dynamicFeatureCatalog.InstallOrUpdateFeatureCatalog();
                    Options.Adapter.ReaderOptions = null;
                    // The user-defined CRS is used when HasUserDefinedCrs is set; otherwise the
                    // detected CrsData is used.
                    Options.Model = policy.CreateModelForFiles(Options.Adapter.TypeRegistryID, dynamicFeatureCatalog.Owner, dynamicFeatureCatalog.Producer, Options.HasUserDefinedCrs ? Options.UserDefinedCrsData : Options.CrsData);
                }
                else
                {
                    QuadriProjectCreateArgs args = ModelHelper.CreateQuadriProjectCreateArgsForAdpater(Options);
                    Options.Model = policy.CreateModelForFiles(args, Options.HasUserDefinedCrs ? Options.UserDefinedCrsData : Options.CrsData);
                }
                
                // The new model is registered in the current binder when that binder has a model
                // collection. The cursor saved above is then restored.
                Novapoint.CurrentBinder.Models?.Add(Options.Model);
                Cursor.Current = cursor;
            }
        }

        /// <summary>
        /// Reads the selected file(s) into a model.
        /// </summary>
        /// <param name="policy">The file handling policies used to open the files.</param>
        /// <returns></returns>
        public bool DoOpenFile(FileHandlingPolicies policy)
        {
            // Returns false when OpenFiles fails, when no files remain after reading, or when a
            // model or IO exception is caught. Other exceptions reach the caller.
            bool flag = false;
            try
            {
                policy.EnsureBinder(Options.Filenames);
                ObjectModel model = Options.Model;
                Collection<string> mergedFiles;
                // Merge and no-read re-imports pass only the files chosen for this run; every
                // other case passes all stored file names.
                if (Options?.ReaderOptions?.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.Merge || Options?.ReaderOptions?.ReImportMethod == ImportProcessTaskSerializer.ReImportReadMethod.NoRead)
                {
                    mergedFiles = Options.FilesReadForCurrentExecution;
                }
                else
                {
                    mergedFiles = Options.Filenames;
                }
                List<string> versionForFilenames = Options.VersionForFilenames;

                // The value passed to OpenFiles is true only when the reader UI has not been shown
                // yet and this is not a task re-run.
                bool flag2 = Options.IsShowReaderUIActivated || Options.IsTaskReRun;
                if (Options.IsTaskReRun)
                {
                    // On re-run the stored reader options are pointed at the current files and
                    // refreshed by the adapter before reading.
                    Options.ReaderOptions.Files = mergedFiles.Select(file => new FileInfo(file)).ToList();
                    ReadOptionsBase readOptions = Options.ReaderOptions;
                    Options.Adapter.PrepareOptionsFromFiles(readOptions);
                    Options.ReaderOptions = readOptions;
                }
                var readerOptions = Options.ReaderOptions;
                flag = policy.OpenFiles(ref mergedFiles, ref versionForFilenames, Options.Adapter, Options.Version, Options.SerializedAdapterOptions, ref model, ref readerOptions, !flag2, Options.IsMultiImportFromOrigin);
                // Per-file versions are stored back even when reading fails.
                Options.VersionForFilenames = versionForFilenames;
                if (!flag)
                {
                    return false;
                }
                if (mergedFiles.Count == 0)
                {
                    return false;
                }
                Options.AreFilesRead = true;
               
                // The first successful read records that the reader UI was shown, so later reads
                // in the same options pass false to OpenFiles.
                if (Options.AreFilesRead && !flag2)
                {
                    Options.IsShowReaderUIActivated = true;
                }
                Options.ReaderOptions = readerOptions;
                Options.Model = model;
                // The reader options and model produced by OpenFiles are stored before import
                // pre-processing, which works from the options.
                ImportTaskHelper.PreProcessImport(Options);
            }
            catch (QuadriModelException ex)
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Resources.UnableToOpenText, ex);
                m_Log.DebugFormat("Unable to open text {0}", ex.Message);
                flag = false;
            }
            catch (IOException ex2)
            {
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                userLog.Error(Resources.UnableToOpenText);
                m_Log.Debug("Unable to open text", ex2);
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// Indicate that the user presses cancel button.
        /// </summary>
        /// <param name="policy"></param>
        /// <returns></returns>
        public bool DialogCancelled(FileHandlingPolicies policy)
        {
            // Reports whether the user cancelled the file-handling dialog during the last read.
            return policy.DialogCancelled();
        }

        #endregion



        /// <summary>
        /// Searches for import file tasks looking for files with the same name as the specified file.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="filename"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public List<string> FindFileNameInImportTasks(ITaskFolder folder, string filename, ImportProcessTaskSerializer serializer, ref List<DateTime> times)
        {
            // Walks the task tree depth first. An import task whose last execution lists the file
            // adds its name here and its last-modified time to times. Because both are appended in
            // the same walk order, the two lists stay index-aligned.
            List<string> list = new List<string>();
            foreach (ITaskType task in folder.SubTaskTypes)
            {
                QuadriTaskDefinition taskDefinition = task as QuadriTaskDefinition;
                if (taskDefinition != null && taskDefinition.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag && taskDefinition.LastExecution != null)
                {
                    // One serializer is reused, so it is reinitialised for each task before its
                    // file names are checked.
                    serializer.Initialize(taskDefinition.LastExecution);
                    if (serializer.FileNames.Contains(filename))
                    {
                        list.Add(taskDefinition.Name);
                        times.Add(taskDefinition.LastModified);
                    }
                }
                // A task can also be a folder, so it is searched again even after matching as a
                // definition.
                ITaskFolder taskFolder = task as ITaskFolder;
                if (taskFolder != null)
                {
                    list.AddRange(FindFileNameInImportTasks(taskFolder, filename, serializer, ref times));
                }
            }
            return list;
        }

        /// <summary>
        /// Removes from files every path already in Options.Filenames. One removal gives a
        /// single-file warning; several give one warning listing each path.
        /// </summary>
        private void RemoveDuplicateFiles(ref Collection<string> files)
        {
            Collection<string> removeFiles = new Collection<string>();
            foreach (string file in files)
            {
                if (Options.Filenames.Contains(file))
                {
                    removeFiles.Add(file);
                }
            }

            if (removeFiles.Count == 1)
            {
                files.Remove(removeFiles[0]);
                string msg = Resources.FileReadText1 + "\n" + removeFiles[0] + "\n" + Resources.FileReadText2;
                IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                m_Log.Warn(msg);
            }
            else if (removeFiles.Count > 1)
            {
                string msg = Resources.FilesReadText1 + "\n";
                foreach (string file in removeFiles)
                {
                    files.Remove(file);
                    msg = msg + file + "\n";
                }

                msg = msg + Resources.FilesReadText2;
                IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                m_Log.Warn(msg);
            }
        }

        /// <summary>
        /// Case-insensitive extension check against the patterns after the first '|'. Example:
        /// "X|*.dxf;*.dwg" yields .DXF and .DWG, so "a.dwg" passes and "a.txt" fails. Any pattern
        /// containing ".*" accepts everything, and an empty file list passes.
        /// </summary>
        private bool IsFileOfRequiredFormat(string filter, IEnumerable<string> files)
        {
            string formats = filter.Substring(filter.IndexOf("|") + 1);
            if (formats.Contains(".*"))
            {
                return true;
            }

            List<string> formatList = new List<string>();
            while (formats.Contains("*"))
            {
                // Strips the leading '*' so each stored entry starts with the dot, matching what
                // Path.GetExtension returns.
                if (formats.Substring(0, 1) == "*")
                {
                    formats = formats.Substring(1);
                }
                if (formats.Contains(";"))
                {
                    formatList.Add(formats.Substring(0, formats.IndexOf(";")).ToUpper());
                    formats = formats.Substring(formats.IndexOf(";") + 1);
                }
                else
                {
                    formatList.Add(formats.ToUpper());
                }
            }

            foreach (string file in files)
            {
                string format = Path.GetExtension(file).ToUpper();
                bool ok = false;
                foreach (string filterformat in formatList)
                {
                    if (format == filterformat)
                    {
                        ok = true;
                    }
                }

                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Records previously imported files in Options.RepeatedFiles and applies the application's
        /// file-validation setting. NoInfo continues silently, Warning logs and continues, and
        /// Error logs and stops. If none of these is set, the import continues.
        /// </summary>
        public bool ContinueWhenFilesAreRepeated(IEnumerable<string> files)
        {
            Options.RepeatedFiles = ImportFileTaskAndFeatureToolkit.GetPreviouslyReadFiles(files, Options.DestinationModel);
            if (!Options.RepeatedFiles.Any())
            {
                return true;
            }

            if (Settings.Default.FileValidation_Filename_NoInfo)
            {
                return true;
            }

            if (Settings.Default.FileValidation_Filename_Warning)
            {
                // One repeated file gives one formatted message. Several give a heading plus one
                // line per file; for example, two files give three messages.
                if (Options.RepeatedFiles.Count == 1)
                {
                    IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    m_Log.WarnFormat(Resources.FileImported, Options.RepeatedFiles[0]);
                }
                else
                {
                    IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    m_Log.Warn(Resources.FilesImported);
                    foreach (string file in Options.RepeatedFiles)
                    {
                        m_Log.WarnFormat(Resources.ThisFileImported, file);
                    }
                }
                return true;
            }

            if (Settings.Default.FileValidation_Filename_Error)
            {
                if (Options.RepeatedFiles.Count == 1)
                {
                    IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    m_Log.ErrorFormat(Resources.FileImported, Options.RepeatedFiles[0]);
                }
                else
                {
                    IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    m_Log.Error(Resources.FilesImported);
                    foreach (string file in Options.RepeatedFiles)
                    {
                        m_Log.ErrorFormat(Resources.ThisFileImported
                            , file);
                    }
                }
                IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                // After an error, a hint is added about changing the file-validation option, then
                // the import is stopped.
                userLog.Info(Resources.ChangeAppOptionsFileValidation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the files not imported before, as given by the toolkit, followed by all
        /// previously imported ones. IsRepeatRead is set when any repeat exists. For example, a, b,
        /// c with b imported earlier gives a, c, b, assuming the toolkit keeps the input order.
        /// </summary>
        public Collection<string> ReplaceFiles(IEnumerable<string> files)
        {
            Collection<string> noRepater = new Collection<string>();

            //check if the file has been imported earlier, with the same filename.
            Options.RepeatedFiles = ImportFileTaskAndFeatureToolkit.GetPreviouslyReadFiles(files, Options.DestinationModel);

            noRepater = ImportFileTaskAndFeatureToolkit.GetFilesNotImportedBefore(files, Options.DestinationModel);

            if (Options.RepeatedFiles != null && Options.RepeatedFiles.Count > 0)
            {
                Options.IsRepeatRead = true;
                foreach (string repeatFile in Options.RepeatedFiles)
                {
                    noRepater.Add(repeatFile);
                }
            }

            return noRepater;
        }

        /// <summary>
        /// Pre-reads each file's version with one reader that is disposed afterwards. A path listed
        /// twice makes Dictionary.Add throw.
        /// </summary>
        internal Dictionary<string, string> GetFileVersionMap(Collection<string> files, ImExNovapointFormatAdapterBase adapter)
        {
            using (var reader = adapter.CreateReader())
            {
                var result = new Dictionary<string, string>();

                foreach (var file in files)
                {
                    var version = reader.PreReadVersion(file, new List<string>());
                    result.Add(file, version);
                }

                return result;
            }
        }

        /// <summary>
        /// Asks the user how previously imported files are to be handled.
        /// </summary>
        /// <param name="repatedFiles"></param>
        /// <returns></returns>
        private OpenFileToolOptions.ReadRepeatMethod DecideHandlingOfRepeatedFiles(List<string> repatedFiles)
        {
            ITaskFolder taskFolder = Options.DestinationModel.TaskRoot;

            Form form = null;
            IUserLog m_Log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (Options.RepeatedFiles.Count > 1)
            {
                var fileInfosInTasks = ImportFileTaskAndFeatureToolkit.GetFilePropertyListFromTask(Options.RepeatedFiles, Options.DestinationModel);
                var fileInfosFromFiles = ImportFileTaskAndFeatureToolkit.GetFilePropertyListFromFile(Options.RepeatedFiles);

                form = new ImportMultipleFilesValidationForm(fileInfosFromFiles, fileInfosInTasks);
            }
            else
            {
                var fileInfoInTask = ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromTask(taskFolder, Options.RepeatedFiles[0]);
                var fileInfoFromFile = ImportFileTaskAndFeatureToolkit.GetFilePropertiesFromFile(Options.RepeatedFiles[0]);
                var fileExtension = Path.GetExtension(Options.RepeatedFiles[0]);
                // Quadri model and DBS/DBSX files get the single-option form; other extensions get
                // the standard form.
                if (fileExtension != string.Empty &&
                    (fileExtension.ToUpper() == ".QUADRIMODEL"
                    || fileExtension.ToUpper() == ".DBS" 
                    || fileExtension.ToUpper() == ".DBSX"))
                {
                    form = new ImportFileValidationFormSingleOption(fileInfoFromFile, fileInfoInTask);
                }
                else
                {
                    form = new ImportFileValidationForm(fileInfoFromFile, fileInfoInTask);
                }
            }
            DialogResult choice = form.ShowDialog(ApplicationBase.Instance.MainForm);

            if (choice == DialogResult.Retry)
            {
                m_Log.Info(Options.RepeatedFiles[0] + " " + Resources.RemoveExistingFilesText1 + " QueryLibraryFolder" + Path.GetFileName(Options.RepeatedFiles[0]) + " - " + Resources.RemoveExistingFilesText3 + ".");
                return OpenFileToolOptions.ReadRepeatMethod.NoRead;
            }
            else if (choice == DialogResult.OK)
            {
                return OpenFileToolOptions.ReadRepeatMethod.Add;
            }
            else
            {
                return OpenFileToolOptions.ReadRepeatMethod.NoRead;
            }
        }

        /// <summary>
        /// Removes the model from the current binder; nothing happens if the model is null or no
        /// binder or model collection exists.
        /// </summary>
        public void CleanupModel(ObjectModel model)
        {
            ModelSet currentBinder = Novapoint.CurrentBinder;
            if (model != null)
            {
                currentBinder?.Models?.Remove(model);
            }
        }

        public void DisableSelectButton()
        {
        }

        /// <summary>
        /// True only for a QuadriModel whose project holds at least one feature.
        /// </summary>
        private bool IsFilledModel(ObjectModel model)
        {
            QuadriModel quadriModel = model as QuadriModel;
            if (quadriModel == null)
            {
                return false;
            }
            if (quadriModel.Project.GetFeatureCount() > 0)
            {
                return true;
            }
            return false;
        }
    }
}
