using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Utils;
using System.Windows.Forms;
using System.Reflection;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    /// <summary>
    /// Wraps one lazily created open dialog and one save dialog, each paired with a filter tracker,
    /// and keeps recently used folders and filters between calls.
    /// </summary>
    public class FileHandlingToolkit
    {
        #region Private fields.

        private readonly ImExAdapterManager m_AdapterManager;

        private OpenFileDialog m_OpenFileDialog;
        private FileFilterTracker m_OpenFilterTracker;
        private SaveFileDialog m_SaveFileDialog;
        private FileFilterTracker m_SaveFilterTracker;

        private FileHandlingArgs m_ProcessArgs;

        #endregion

        public FileHandlingToolkit(ImExAdapterManager adapterManager, IProcessArgs processArgs)
        {
            this.m_AdapterManager = adapterManager;
            // The "as" cast leaves the field null when the passed args are not a FileHandlingArgs;
            // no exception is thrown here.
            this.m_ProcessArgs = processArgs as FileHandlingArgs;
        }

        public OpenFileDialog CreateNovapointOpenFileDialog()
        {
            // The dialog, its filter tracker and the FileOk handler are created once and reused,
            // so the handler is never attached twice.
            if (null == this.m_OpenFileDialog)
            {
                this.m_OpenFileDialog = new OpenFileDialog();
                this.m_OpenFilterTracker = new FileFilterTracker(this.m_OpenFileDialog, this.m_AdapterManager);
                this.m_OpenFileDialog.FileOk += this.OpenFileDialogFileOkHandler;
            }

            // The flags are reapplied on every call because the reused dialog may carry settings
            // from an earlier caller.
            this.m_OpenFileDialog.CheckFileExists = true;
            this.m_OpenFileDialog.CheckPathExists = true;
            this.m_OpenFileDialog.Multiselect = true;
            this.m_OpenFileDialog.ShowReadOnly = false;
            this.m_OpenFileDialog.SupportMultiDottedExtensions = false;

            return this.m_OpenFileDialog;
        }



        public OpenFileDialog CreateNovapointOpenFileDialog(bool multiselect)
        {
            if (null == this.m_OpenFileDialog)
            {
                this.m_OpenFileDialog = new OpenFileDialog();
                this.m_OpenFilterTracker = new FileFilterTracker(this.m_OpenFileDialog, this.m_AdapterManager);
                this.m_OpenFileDialog.FileOk += this.OpenFileDialogFileOkHandler;
            }

            this.m_OpenFileDialog.CheckFileExists = true;
            this.m_OpenFileDialog.CheckPathExists = true;
            // Sets the same shared dialog as the parameterless overload, so this multiselect value
            // stays in effect until the next call changes it.
            this.m_OpenFileDialog.Multiselect = multiselect;
            this.m_OpenFileDialog.ShowReadOnly = false;
            this.m_OpenFileDialog.SupportMultiDottedExtensions = false;

            return this.m_OpenFileDialog;
        }

        public SaveFileDialog CreateNovapointSaveFileDialog()
        {
            if (null == this.m_SaveFileDialog)
            {
                this.m_SaveFileDialog = new SaveFileDialog();
                this.m_SaveFilterTracker = new FileFilterTracker(this.m_SaveFileDialog, this.m_AdapterManager);
            }

            // A save target need not exist yet; only its folder must.
            this.m_SaveFileDialog.CheckFileExists = false;
            this.m_SaveFileDialog.CheckPathExists = true;
            this.m_SaveFileDialog.AddExtension = true;

            return this.m_SaveFileDialog;
        }

        public ReadOnlyCollection<ImExFormatAdapterBase> GetAdapters()
        {
            return this.m_AdapterManager.Adapters;
        }

        public void AssignAdapterFilters(OpenFileDialog dlg, bool multiselect = true)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            // Filters are held by the tracker bound to this toolkit's own dialog, so any other
            // dialog instance is rejected.
            if (this.m_OpenFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointOpenFileDialog");
            }

            this.m_OpenFilterTracker.BuildImportAdapterFilters(multiselect);
            this.m_OpenFilterTracker.AssignFilters();


        }

        public List<string> GetAdapterFilters()
        {
            // Only import adapters that can read contribute a filter.
            var preImportAdapters = AdapterManager.Adapters.Where(adapter => adapter.AdapterType == ImExType.File && adapter.ReadEnabled).ToList();

            List<string> presentation = new List<string>();
            foreach (var preimportAdapter in preImportAdapters)
            {
                presentation.Add(preimportAdapter.Filter);
                // Sorting inside the loop reorders the list after each add; the final order is
                // alphabetical either way.
                presentation.Sort();
            }
            return presentation;
        }


        /// <summary>
        /// Finds the file filter that is selected in the open FileDialog.
        /// </summary>
        /// <returns>The selected file filter, or an empty string if no open dialog has been created.</returns>
        public string FindSelectedFilter()
        {
            if (null == this.m_OpenFilterTracker)
            {
                return string.Empty;
            }

            return this.m_OpenFilterTracker.SelectedFilter;
        }

        /// <summary>
        /// Finds the file filter that is selected in the save FileDialog.
        /// </summary>
        /// <returns>The selected file filter.</returns>
        public string FindSelectedSaveFilter()
        {
            // Throws NullReferenceException if CreateNovapointSaveFileDialog has not been called,
            // unlike FindSelectedFilter, which returns an empty string.
            return this.m_SaveFilterTracker.SelectedFilter;
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint workset filter.
        /// </summary>
        /// <param name="dlg">The dialog to set the filter on.</param>
        public void SetRecentlyUsedWorksetFilter(OpenFileDialog dlg)
        {
            // The dlg argument is not used; the filter goes to the tracker of the dialog made by
            // CreateNovapointOpenFileDialog.
            this.m_OpenFilterTracker.SelectedFilter = RecentlyUsed.WorksetFilter;
        }

        /// <summary>
        /// Saves the last used novapoint workset filter to the recently used path.
        /// </summary>
        /// <param name="dlg">The dialog where the selected filter will be kept.</param>
        public void SaveLastUsedWorksetFilter(OpenFileDialog dlg)
        {
            RecentlyUsed.WorksetFilter = this.m_OpenFilterTracker.SelectedFilter;
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint filter.
        /// </summary>
        /// <param name="dlg">The dialog to set the filter on.</param>
        public void SetRecentlyUsedFilter(OpenFileDialog dlg)
        {
            this.m_OpenFilterTracker.SelectedFilter = RecentlyUsed.AdapterFilter;
        }

        /// <summary>
        /// Saves the last used novapoint filter to the recently used path.
        /// </summary>
        /// <param name="dlg">The dialog where the selected filter will be kept.</param>
        public void SaveLastUsedFilter(OpenFileDialog dlg)
        {
            // An empty selection does not overwrite the stored filter.
            if (!string.IsNullOrEmpty(this.m_OpenFilterTracker.SelectedFilter))
            {
                RecentlyUsed.AdapterFilter = this.m_OpenFilterTracker.SelectedFilter;
            }
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint workset folder.  
        /// If none is found the default binder path is used.
        /// </summary>
        /// <param name="dlg">The dialog to set the folder on.</param>
        public void SetRecentlyUsedWorksetFolder(OpenFileDialog dlg)
        {
            if (!string.IsNullOrEmpty(RecentlyUsed.WorksetFolder))
            {
                dlg.InitialDirectory = RecentlyUsed.WorksetFolder;
            }
            else
            {
                dlg.InitialDirectory = CreateDefaultBinderPath();
            }
        }
        /// <summary>
        /// Saves the last used novapoint workset folder.
        /// </summary>
        /// <param name="dlg">The dialog to select the folder to use.</param>
        public void SaveRecentlyUsedWorksetFolder(OpenFileDialog dlg)
        {
            var filename = dlg.FileName;
            // Path.GetDirectoryName of an empty FileName throws ArgumentException, so call this
            // only after a file was chosen.
            RecentlyUsed.WorksetFolder = Path.GetDirectoryName(filename);
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint folder.  
        /// If none is found the default binder path is used.
        /// </summary>
        /// <param name="dlg">The dialog to set the folder on.</param>
        public void SetRecentlyUsedFolder(OpenFileDialog dlg)
        {
            if (!string.IsNullOrEmpty(RecentlyUsed.FileFolder))
            {
                dlg.InitialDirectory = RecentlyUsed.FileFolder;
            }
            else
            {
                dlg.InitialDirectory = CreateDefaultBinderPath();
            }
        }
        /// <summary>
        /// Saves the last used novapoint folder.
        /// </summary>
        /// <param name="dlg">The dialog to select the folder to use.</param>
        public void SaveRecentlyUsedFolder(OpenFileDialog dlg)
        {
            var filename = dlg.FileName;
            RecentlyUsed.FileFolder = Path.GetDirectoryName(filename);
        }

        /// <summary>
        /// Validates that an adapter exists for each of the selected files.
        /// </summary>
        /// <param name="dlg">The open file dialog holding the selected files.</param>
        /// <exception cref="ArgumentException">Thrown if the filedialog is not the Novapoint instance created in <see cref="FileHandlingToolkit"/></exception>
        /// <exception cref="ArgumentNullException">Thrown if the filedialog is null</exception>
        /// <returns>false if there are unadaptable/unfilterable files in the filenames</returns>
        public bool ValidateSelectedFiles(OpenFileDialog dlg)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            if (this.m_OpenFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointOpenFileDialog");
            }

            // Copied so the checks below work on a snapshot of the selection.
            var files = new List<string>(dlg.FileNames);

            if (files.Count.Equals(0))
            {
                return false;
            }

            foreach (var fileName in files)
            {
                // Binder and model files are accepted without looking for an adapter.
                if (this.IsBinderFile(fileName) || this.IsQuadriModelFile(fileName))
                {
                    continue;
                }

                var extBegin = fileName.LastIndexOf(".");
                // A name without a dot, or whose only dot comes first, is let through without
                // checking.
                if (extBegin <= 0)
                {
                    continue;
                }

                var extension = fileName.Substring(extBegin + 1);


                // The extension is passed without its leading dot, e.g. "a.dwg" gives "dwg".
                var adapters = this.m_AdapterManager.FindAdaptersForExtension(extension);
                if (adapters.Count.Equals(0))
                {
                    // One file with no matching adapter rejects the whole selection.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Assigns all adapter filters on export on the passed dialog.
        /// </summary>
        /// <param name="dlg">The SaveFileDialog to assign the filters on.</param>
        /// <exception cref="ArgumentException">Thrown if the filedialog is not the Novapoint instance created in <see cref="FileHandlingToolkit"/></exception>
        /// <exception cref="ArgumentNullException">Thrown if the filedialog is null</exception>
        public void AssignAdapterFilters(SaveFileDialog dlg)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            if (this.m_SaveFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointSaveFileDialog");
            }

            this.m_SaveFilterTracker.BuildExportAdapterFilters();
            this.m_SaveFilterTracker.AssignFilters();
        }

        public void AssignPreselectedAdapterFilter(SaveFileDialog dlg, string filter)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            if (this.m_SaveFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointSaveFileDialog");
            }

            this.m_SaveFilterTracker.SetExportPreselectedAdapterFilter(filter);
            this.m_SaveFilterTracker.AssignFilters();
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint filter.
        /// </summary>
        /// <param name="dlg">The dialog to set the filter on.</param>
        public void SetRecentlyUsedFilter(SaveFileDialog dlg)
        {
            this.m_SaveFilterTracker.SelectedFilter = RecentlyUsed.AdapterFilter;
        }

        /// <summary>
        /// Saves the last used novapoint filter to the recently used path.
        /// </summary>
        /// <param name="dlg">The dialog where the selected filter will be kept.</param>
        public void SaveLastUsedFilter(SaveFileDialog dlg)
        {
            RecentlyUsed.AdapterFilter = this.m_SaveFilterTracker.SelectedFilter;
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint folder.
        /// </summary>
        /// <param name="dlg">The dialog to set the folder on.</param>
        public void SetRecentlyUsedFolder(SaveFileDialog dlg)
        {
            if (!string.IsNullOrEmpty(RecentlyUsed.FileFolder))
            {
                dlg.InitialDirectory = RecentlyUsed.FileFolder;
            }
            else
            {
                dlg.InitialDirectory = CreateDefaultBinderPath();
            }
        }

        /// <summary>
        /// Saves the last used novapoint folder.
        /// </summary>
        /// <param name="dlg">The dialog to select the folder to use.</param>
        public void SaveRecentlyUsedFolder(SaveFileDialog dlg)
        {
            var filename = dlg.FileName;
            RecentlyUsed.FileFolder = Path.GetDirectoryName(filename);
        }

        /// <summary>
        /// Set the recently used folder from folder browser dialog
        /// </summary>
        /// <param name="dlg"></param>
        public void SaveRecentlyUsedFolder(FolderBrowserDialog dlg)
        {
            // This stores the parent of the chosen folder, not the folder itself, e.g.
            // C:\Work\Proj gives C:\Work.
            RecentlyUsed.FileFolder = Path.GetDirectoryName(dlg.SelectedPath);
        }

        /// <summary>
        /// Automatically sets the recently used Novapoint binderfolder.
        /// </summary>
        /// <param name="dlg">The dialog to set the folder on.</param>
        public void SetRecentlyUsedBinderFolder(FileDialog dlg)
        {
            if (!string.IsNullOrEmpty(RecentlyUsed.BinderFolder))
            {
                dlg.InitialDirectory = RecentlyUsed.BinderFolder;
            }
            else
            {
                dlg.InitialDirectory = CreateDefaultBinderPath();
            }
        }

        /// <summary>
        /// Saves the last used novapoint binderfolder.
        /// </summary>
        /// <param name="dlg">The dialog to select the folder to use.</param>
        public void SaveRecentlyUsedBinderFolder(FileDialog dlg)
        {
            var filename = dlg.FileName;
            RecentlyUsed.BinderFolder = Path.GetDirectoryName(filename);
        }

        public void AssignBinderFilter(OpenFileDialog dlg)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            if (this.m_OpenFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointOpenFileDialog");
            }

            this.m_OpenFilterTracker.BuildBinderFilter();
            this.m_OpenFilterTracker.AssignFilters();
        }

        public Collection<string> FindSelectedBinderFiles(Collection<string> filenames)
        {
            var binderFiles = new Collection<string>();
            foreach (var file in filenames)
            {
                if (this.IsBinderFile(file))
                {
                    binderFiles.Add(file);
                }
            }

            return binderFiles;
        }

        public Collection<string> RemoveSelectedBinderFiles(Collection<string> filenames)
        {
            var selectedBinderFiles = FindSelectedBinderFiles(filenames);
            // The list is built first so the loop does not change the collection it walks; the
            // passed collection is changed in place and returned.
            foreach (var file in selectedBinderFiles)
            {
                filenames.Remove(file);
            }

            return filenames;
        }

        public bool HasBinderFiles(Collection<string> filenames)
        {
            var selectedBinderFiles = FindSelectedBinderFiles(filenames);
            return selectedBinderFiles.Count > 0;
        }

        public bool IsBinderFile(string filename)
        {
            if (filename == null)
            {
                return false;
            }

            return filename.EndsWith(".npbinder", StringComparison.OrdinalIgnoreCase);
        }

        public string CreateDefaultBinderName(Collection<string> files)
        {
            string filenameProposal = this.FindBinderNameProposal(files);
            return this.CreateDefaultBinderName(filenameProposal);
        }

        public string CreateDefaultBinderName(string filenameProposal)
        {
            var filename = "";
            if (string.IsNullOrEmpty(filenameProposal))
            {
                return filename;
            }

            // A file with a matching ".Server.xml" next to it is placed under the configured
            // server download folder instead.
            var extendedServerPath = Path.ChangeExtension(filenameProposal, ".Server.xml");
            if (File.Exists(extendedServerPath))
            {
                var fInfo = new FileInfo(filenameProposal);
                var fileName = fInfo.Name;

                var customOutputPath = NovapointConfiguration.DownloadFromServerCustomBinderPath;
                filenameProposal = customOutputPath + "\\" + fileName;
            }

            // With no root the proposal is a bare name, so a new folder named after it is made
            // under the default binder path.
            if (string.IsNullOrEmpty(Path.GetPathRoot(filenameProposal)))
            {
                string defaultPath = this.CreateDefaultBinderPath();

                var filePathWithoutExtension = Path.ChangeExtension(filenameProposal, null);
                var folderName = filePathWithoutExtension;
                var newPath = Path.Combine(defaultPath, folderName);
                var i = 0;
                // Adds _1, _2 and so on until the folder is free; e.g. "Road" gives
                // "Road_1\Road_1.npbinder" when "Road" exists.
                while (Directory.Exists(newPath))
                {
                    folderName = $"{filePathWithoutExtension}_{++i}";
                    newPath = Path.Combine(defaultPath, folderName);
                }
                filename = Path.Combine(newPath, folderName + ".npbinder");
            }
            else
            {
                // A rooted proposal keeps its folder and only gets the binder extension.
                filename = Path.ChangeExtension(filenameProposal, ".npbinder");
            }

            return filename;
        }

        /// <summary>
        /// Priority: first binder file, then first model file, both full paths, otherwise just the
        /// file name of the first file; empty input gives "".
        /// </summary>
        private string FindBinderNameProposal(Collection<string> files)
        {
            var filenameProposal = "";
            var binderFiles = this.FindSelectedBinderFiles(files);
            if (binderFiles.Count > 0)
            {
                filenameProposal = binderFiles[0];
            }
            else
            {
                var quadriModels = this.FindSelectedQuadriModelFiles(files);
                if (quadriModels.Count > 0)
                {
                    filenameProposal = quadriModels[0];
                }
                else if (files.Count > 0)
                {
                    filenameProposal = Path.GetFileName(files[0]);
                }
            }

            return filenameProposal;
        }

        /// <summary>
        /// Create a default path to save the binder in if the workset/filepath was not saved or found before.
        /// </summary>
        /// <returns></returns>
        public string CreateDefaultBinderPath()
        {
            string defaultPath = null;

            // Environments that are not a NovapointEnvironment are read through reflection; null
            // is returned when they have no public DefaultBinderPath.
            if (ApplicationBase.Instance.Environment is NovapointEnvironment environment)
            {
                defaultPath = environment.DefaultBinderPath;
            }
            else
            {
                var environmentType = ApplicationBase.Instance.Environment.GetType();

                var defaultBinderPathProperty = environmentType.GetProperty("DefaultBinderPath", BindingFlags.Public | BindingFlags.Instance);
                if (defaultBinderPathProperty != null)
                {
                    defaultPath = (string)defaultBinderPathProperty.GetValue(ApplicationBase.Instance.Environment, null);
                }
            }
            return defaultPath;
        }

        public void AssignQuadriModelFilter(OpenFileDialog dlg)
        {
            if (null == dlg)
            {
                throw new ArgumentNullException("dlg");
            }

            if (this.m_OpenFileDialog != dlg)
            {
                throw new ArgumentException("The passed dialog must be the same as the one created by CreateNovapointOpenFileDialog");
            }

            this.m_OpenFilterTracker.BuildQuadriModelFilter();
            this.m_OpenFilterTracker.AssignFilters();
        }

        public Collection<string> FindSelectedQuadriModelFiles(Collection<string> filenames)
        {
            var modelFiles = new Collection<string>();
            foreach (var file in filenames)
            {
                if (this.IsQuadriModelFile(file))
                {
                    modelFiles.Add(file);
                }
            }

            return modelFiles;
        }

        public Collection<string> RemoveSelectedQuadriModelFiles(Collection<string> filenames)
        {
            var selectedModelFiles = FindSelectedQuadriModelFiles(filenames);
            foreach (var file in selectedModelFiles)
            {
                filenames.Remove(file);
            }

            return filenames;
        }

        public bool HasQuadriModelFiles(Collection<string> filenames)
        {
            var selectedModelFiles = FindSelectedQuadriModelFiles(filenames);
            return selectedModelFiles.Count > 0;
        }

        public bool IsQuadriModelFile(string filename)
        {
            if (filename == null)
            {
                return false;
            }

            // Both the legacy workset extension and ".QuadriModel" count as model files, matched
            // without regard to case.
            return filename.EndsWith(FileFilterTracker.LEGACY_WORKSET_EXTENSION, StringComparison.OrdinalIgnoreCase) || filename.EndsWith(".QuadriModel", StringComparison.OrdinalIgnoreCase);
        }

        public Collection<string> RemoveFilesAlreadyInBinder(Collection<string> filenames, Binder binder)
        {
            if (null == binder)
            {
                return filenames;
            }

            // Matches are gathered first and removed afterwards because a collection must not
            // change while it is enumerated.
            var filesToRemove = new Collection<string>();
            foreach (var file in filenames)
            {
                if (binder.ContainsQuadriModel(file))
                {
                    filesToRemove.Add(file);
                }
            }

            foreach (var file in filesToRemove)
            {
                filenames.Remove(file);
            }

            return filenames;
        }

        public static string FindUniqueFolderName(string path, string folderBaseName)
        {
            string fPath = Path.Combine(path, folderBaseName);
            int folderNumber = 0;
            // A file of the same name also blocks the name, so the returned path is free for a new
            // folder.
            while (Directory.Exists(fPath) || File.Exists(fPath))
            {
                fPath = Path.Combine(path, $"{folderBaseName}_{++folderNumber}");
            }

            return fPath;
        }

        public static bool WarnUserIfDriveFreeSpaceTooLow(string path)
        {
            // The setting is in megabytes; 1 MB is taken as 1000000 bytes, so 500 gives 500000000.
            long availableSpaceThreshold = NovapointConfiguration.AvailableFreeSpaceThresholdLevel * 1000000L;
            // convert from MB to bytes

            return WarnUserIfDriveFreeSpaceTooLow(path, availableSpaceThreshold);
        }

        public static bool WarnUserIfDriveFreeSpaceTooLow(string path, long availableSpaceThreshold)
        {
            DriveInfo outputDriveInfo = new DriveInfo(path);

            // Checked again after every Retry, so the user can free space and go on; only Cancel
            // returns false.
            while (IsDriveFreeSpaceTooLow(outputDriveInfo, availableSpaceThreshold))
            {
                WarningDriveFreeSpaceTooLow(outputDriveInfo, availableSpaceThreshold);
                if (DialogResult.Retry != AskManageDriveFreeSpaceTooLow(outputDriveInfo, availableSpaceThreshold))
                {
                    return false; //user cancels due to to low space
                }
            }

            return true; //there is no problem with drive space or user has been notified about it
        }

        public ImExAdapterManager AdapterManager
        {
            get { return this.m_AdapterManager; }
        }

        private void OpenFileDialogFileOkHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OpenFileDialog dlg = sender as OpenFileDialog;
            // Cancelling keeps the dialog open when any selected file has no adapter.
            e.Cancel = !ValidateSelectedFiles(dlg);
        }

        private static bool IsDriveFreeSpaceTooLow(DriveInfo driveInfo, long availableSpaceThreshold)
        {
            return driveInfo.AvailableFreeSpace < availableSpaceThreshold;
        }

        private static DialogResult AskManageDriveFreeSpaceTooLow(DriveInfo driveInfo, long availableSpaceThreshold)
        {
            var message = string.Format(Properties.Resources.DriveFreeSpaceTooLow2,
                driveInfo.Name,
                driveInfo.AvailableFreeSpace.BytesToString(),
                availableSpaceThreshold.BytesToString());

            return Cyvovo.Core.UI.VnMessageBox.Show(
                message,
                Properties.Resources.FreeSpaceTooLow,
                MessageBoxButtons.RetryCancel,
                MessageBoxIcon.Exclamation);
        }

        private static void WarningDriveFreeSpaceTooLow(DriveInfo driveInfo, long availableSpaceThreshold)
        {
            var message = string.Format(Properties.Resources.DriveFreeSpaceTooLow2,
                driveInfo.Name,
                driveInfo.AvailableFreeSpace.BytesToString(),
                availableSpaceThreshold.BytesToString());
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(message);
        }
    }
}
