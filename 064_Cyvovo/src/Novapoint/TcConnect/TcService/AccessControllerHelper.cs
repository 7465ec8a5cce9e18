using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.TcConnect.TcService
{
    /// <summary>
    /// Copies connection and selection details from the explorer into the options used to open
    /// files.
    /// </summary>
    public static class AccessControllerHelper
    {
        /// <summary>
        /// Method to update the FolderExplorerOpenFileOptions with connection properties from the given ConnectAccessController.
        /// Should be called every time the user selects files in the FolderExplorer.
        /// </summary>
        /// <param name="fileOptions">FolderExplorerOpenFileOptions object to be updated with connection properties.</param>
        /// <param name="accessController">ConnectAccessController with the necessary connection information.</param>
        public static void UpdateProperties(ref OpenFileToolOptions fileOptions,
            ConnectAccessController accessController)
        {
            // The first path entry is the project and the rest are the objects below it, matching
            // how the selection path is split elsewhere in this class.
            fileOptions.ConnectedProject = accessController.GetFirstPathListFirstName();
            fileOptions.ConnectedObjects = accessController.GetObjectPathListFromSecond();
            fileOptions.ConnectedSelectionIdPathList = accessController.GetIdPathList();
            fileOptions.ConnectedRepositoryId = accessController.GetSelectedRepositoryId();
            fileOptions.SelectedRoot = accessController.GetSelectedRootInfo();
        }

        /// <summary>
        /// Method to update the FolderExplorerOpenFileOptions with the list of SelectedFileInfo.
        /// This is needed for the multiselect when the user has selected more than one file. Since the ConnectAccessController will
        /// need the connection information from the first selected file.
        /// </summary>
        /// <param name="fileOptions">FolderExplorerOpenFileOptions to be updated.</param>
        /// <param name="selectedFiles">List of SelectedFileInfo including information of file name, file version.</param>
        public static void UpdatePropertiesWithSelectedFileInfo(ref OpenFileToolOptions fileOptions,
            List<SelectedFileInfo> selectedFiles)
        {
            // The three lists are cleared and refilled together so that the same index in each
            // refers to the same file.
            fileOptions.Filenames.Clear();
            fileOptions.VersionForFilenames.Clear();
            fileOptions.OriginalFiles.Clear();

            foreach (var selectedFileInfo in selectedFiles)
            {
                fileOptions.Filenames.Add(selectedFileInfo.FilePath);
                fileOptions.OriginalFiles.Add(selectedFileInfo.FilePath);
                // Revision is kept at the same index as its file path.
                fileOptions.VersionForFilenames.Add(selectedFileInfo.Revision);
            }

            fileOptions.SelectedFilesInfo = selectedFiles;
        }

        /// <summary>
        /// Method to update the FolderExplorerOpenFileOptions with the list of SelectedFileInfo but also all the other properties.
        /// This is needed for the first import of files from External connection. The properties need to be updated since they haven't been done with
        /// updateProperties since the files are not locally downloaded yet.
        /// </summary>
        /// <param name="fileOptions">FolderExplorerOpenFileOptions to be updated.</param>
        /// <param name="selectedFiles">List of SelectedFileInfo including information of file name, file version.</param>
        /// <param name="accessController">ConnectAccessController with the necessary connection information.</param>
        public static void UpdateAllPropertiesFromSelectedFilesInfo(ref OpenFileToolOptions fileOptions,
            List<SelectedFileInfo> selectedFiles, ConnectAccessController accessController)
        {
            fileOptions.Filenames.Clear();
            fileOptions.VersionForFilenames.Clear();
            fileOptions.OriginalFiles.Clear();

            foreach (var selectedFileInfo in selectedFiles)
            {
                fileOptions.Filenames.Add(selectedFileInfo.FilePath);
                fileOptions.OriginalFiles.Add(selectedFileInfo.FilePath);
                fileOptions.VersionForFilenames.Add(selectedFileInfo.Revision);
            }

            // First throws on an empty selection; the project path is taken from the first file
            // only.
            var selectedFilesFirstInfo = selectedFiles.First();
            if (selectedFilesFirstInfo?.ExternalPath != null)
            {
                var paths = selectedFilesFirstInfo.ExternalPath.Select(x => x.Name).ToList();
                var pathIds = selectedFilesFirstInfo.ExternalPath.Select(x => x.Id).ToList();

                // With two or more path entries, the first name is the project and the rest are
                // the objects under it; the id list keeps every entry, the project included.
                if (paths.Count >= 2)
                {
                    fileOptions.ConnectedProject = paths.First();
                    fileOptions.ConnectedObjects = paths.Skip(1).ToList();
                    fileOptions.ConnectedSelectionIdPathList = pathIds;
                }
                //Not the prettiest solution but if Filepath is null the file is coming from a previous version. 
                //Then we only want to update the previous and the current file.
                else if (selectedFilesFirstInfo.FilePath == null)
                {
                    // With a single entry and no FilePath, only the project is set, and
                    // ConnectedObjects keeps its earlier value.
                    fileOptions.ConnectedProject = selectedFilesFirstInfo.ExternalPath[0].Name;
                    fileOptions.ConnectedSelectionIdPathList = new List<string>()
                        { selectedFilesFirstInfo.ExternalPath[0].Id };
                }
                
            }

            // An existing SelectedRoot is kept; the controller is asked only when none is set.
            if (fileOptions.SelectedRoot == null)
            {
                fileOptions.SelectedRoot = accessController.GetSelectedRootInfo();
            }
            
            fileOptions.IsFetchedFromExternal = true;
            fileOptions.SelectedFilesInfo = selectedFiles;
        }
    }
}
