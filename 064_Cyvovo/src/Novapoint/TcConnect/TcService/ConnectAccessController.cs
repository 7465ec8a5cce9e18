using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.TcConnect.TcModel;
using Cyvovo.Novapoint.TcConnect.TcUi;

namespace Cyvovo.Novapoint.TcConnect.TcService
{
    /// <summary>
    /// The tools' access to a file connection (Brimeto Connect, ProjectWise, ...). It signs in,
    /// lets the user pick files or an output location in the connection's folder tree, or finds
    /// the place remembered in its options again, downloads the picked files into
    /// <see cref="OutputPathBase"/> and uploads files written under <see cref="GetExportPathBase"/>.
    /// The selection path runs from the top-level object (the project) down to the selected
    /// object (a folder).
    /// </summary>
    public class ConnectAccessController
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFileConnectionServiceClient m_Client;
        private readonly ConnectAccessControllerOptions m_Options;
        private List<ConnectedObject> m_SelectedPath = new List<ConnectedObject>();
        private string m_SelectedFilter;
        private ConnectedFile m_SelectedFile;
        private string m_FileDescription = string.Empty;
        private List<string> m_AdditionalFiles = new List<string>();

        public ConnectAccessController(IConnectionServiceClient client)
            : this(client, null)
        {
        }

        public ConnectAccessController(IConnectionServiceClient client, ConnectAccessControllerOptions options)
        {
            m_Client = (IFileConnectionServiceClient)client;
            m_Options = options ?? new ConnectAccessControllerOptions();
            m_SelectedFilter = m_Options.SelectedFilter;
            if (m_Client is IRepositoryClient repositoryClient && !string.IsNullOrEmpty(m_Options.SelectedRepositoryId))
            {
                repositoryClient.SetRepositoryOptions(new RepositoryOptions { SelectedRepositoryId = m_Options.SelectedRepositoryId });
            }
        }

        #region Local folders

        /// <summary>
        /// The local folder the files fetched from a connection are downloaded into.
        /// </summary>
        public static string OutputPathBase => Path.Combine(NovapointConfiguration.TempFolder, "ConnectedFiles");

        /// <summary>
        /// The local folder files are written into before they are uploaded to a connection.
        /// </summary>
        public static string GetExportPathBase()
        {
            return Path.Combine(NovapointConfiguration.TempFolder, "ConnectedExport");
        }

        #endregion

        #region Import

        /// <summary>
        /// First import from the connection: the user picks files in the folder tree; they are
        /// downloaded. Empty when the sign-in or the dialog is cancelled.
        /// </summary>
        public async Task<List<SelectedFileInfo>> GetFilesFromTcAsync(List<string> adapterFilters, bool allowMultiselect)
        {
            m_Options.AdapterFilterList = adapterFilters;
            return await SelectAndDownloadFiles(false, allowMultiselect);
        }

        /// <summary>
        /// A later import: the dialog opens on the place and files chosen last time.
        /// </summary>
        public async Task<List<SelectedFileInfo>> GetFilesToImportAsync()
        {
            return await SelectAndDownloadFiles(true, true);
        }

        /// <summary>
        /// Rerun of an import: the files chosen last time are found again, in their newest
        /// revision, and downloaded without asking. Empty when the place or the files are gone.
        /// </summary>
        public async Task<List<SelectedFileInfo>> GetFilesToReImportAsync()
        {
            return await FindAndDownloadFiles(await m_Client.AuthenticateAndLogin());
        }

        /// <summary>
        /// As <see cref="GetFilesToReImportAsync"/>, signing in without showing anything (batch).
        /// </summary>
        public async Task<List<SelectedFileInfo>> GetFilesToReImportSilentAsync()
        {
            return await FindAndDownloadFiles(await m_Client.AuthenticateAndLoginSilent());
        }

        public Task<List<SelectedFileInfo>> GetFilesToReImportAsyncV2()
        {
            return GetFilesToReImportAsync();
        }

        public Task<List<SelectedFileInfo>> GetFilesToReImportSilentV2Async()
        {
            return GetFilesToReImportSilentAsync();
        }

        private async Task<List<SelectedFileInfo>> SelectAndDownloadFiles(bool preselect, bool allowMultiselect)
        {
            List<ConnectedFile> files = await SelectFiles(preselect, allowMultiselect);
            return files == null ? new List<SelectedFileInfo>() : await Download(files);
        }

        /// <summary>
        /// The user picks a file in the folder tree; nothing is downloaded yet. The file's name and
        /// revision, or empty strings when cancelled.
        /// </summary>
        public async Task<Tuple<string, string>> SelectFileFromTcAsync(List<string> adapterFilters)
        {
            m_Options.AdapterFilterList = adapterFilters;
            m_SelectedFile = (await SelectFiles(false, false))?.FirstOrDefault();
            return m_SelectedFile == null
                ? Tuple.Create(string.Empty, string.Empty)
                : Tuple.Create(m_SelectedFile.Name, m_SelectedFile.Sequence.ToString());
        }

        /// <summary>
        /// Downloads the file picked by <see cref="SelectFileFromTcAsync"/>: its local path and
        /// revision.
        /// </summary>
        public async Task<Tuple<string, string>> DownloadSelectedFile()
        {
            SelectedFileInfo file = (await Download(new List<ConnectedFile> { m_SelectedFile })).Single();
            return Tuple.Create(file.FilePath, file.Revision);
        }

        /// <summary>
        /// Signs in, shows the folder tree and returns the picked files, or null when the sign-in
        /// or the dialog is cancelled.
        /// </summary>
        private async Task<List<ConnectedFile>> SelectFiles(bool preselect, bool allowMultiselect)
        {
            if (!await m_Client.AuthenticateAndLogin())
            {
                return null;
            }

            ProjectRoot projectRoot = await LoadProjectRoot();
            var viewModel = new SelectFileViewModel(true, allowMultiselect)
            {
                AdapterFilterList = m_Options.AdapterFilterList ?? new List<string>(),
                SelectedFilter = m_Options.SelectedFilter,
                SelectedFiles = new Collection<ConnectedFile>()
            };
            bool hasPreselection = preselect && Preselect(projectRoot, viewModel);
            if (!ShowDialog(projectRoot, viewModel, hasPreselection))
            {
                return null;
            }

            m_SelectedPath = GetPath(projectRoot, projectRoot.SelectedChildObject ?? projectRoot.SelectedRootObject);
            m_SelectedFilter = viewModel.AdapterFilter;
            return viewModel.SelectedFiles.ToList();
        }

        private async Task<List<SelectedFileInfo>> FindAndDownloadFiles(bool isLoggedIn)
        {
            if (!isLoggedIn || !await FindRememberedPath())
            {
                return new List<SelectedFileInfo>();
            }

            List<ConnectedFile> files = FindRememberedFiles(m_SelectedPath.Last());
            if (!files.Any())
            {
                return new List<SelectedFileInfo>();
            }
            return await Download(files);
        }

        /// <summary>
        /// Downloads the files of the selected object, from the top-level object they belong to,
        /// into <see cref="OutputPathBase"/>; each result carries the selection path.
        /// </summary>
        private async Task<List<SelectedFileInfo>> Download(List<ConnectedFile> files)
        {
            if (!files.Any() || !m_SelectedPath.Any())
            {
                return new List<SelectedFileInfo>();
            }

            Directory.CreateDirectory(OutputPathBase);
            var externalPath = m_SelectedPath.Select(obj => new ConnectedPath { Id = obj.Id, Name = obj.Name }).ToList();
            var filesInfo = files.Select(file => new SelectedFileInfo { Id = file.Id, Name = file.Name, Revision = file.Sequence.ToString(), ExternalPath = externalPath }).ToList();
            return await m_Client.DownloadFiles(GetSelectedRootInfo(), filesInfo, OutputPathBase);
        }

        /// <summary>
        /// The remembered files found among the object's files, each in its newest revision.
        /// </summary>
        private List<ConnectedFile> FindRememberedFiles(ConnectedObject obj)
        {
            var names = (m_Options.SelectedFiles ?? new List<Tuple<string, string>>())
                .Where(file => !string.IsNullOrEmpty(file.Item1))
                .Select(file => Path.GetFileName(file.Item1));
            return names
                .Select(name => obj.FileList.Where(file => file.Name == name).OrderByDescending(file => file.Sequence).FirstOrDefault())
                .Where(file => file != null)
                .ToList();
        }

        /// <summary>
        /// Selects the remembered place in the loaded tree and checks the remembered files there.
        /// False when the place is not found.
        /// </summary>
        private bool Preselect(ProjectRoot projectRoot, SelectFileViewModel viewModel)
        {
            List<ConnectedObject> path = FindInTree(projectRoot);
            if (path == null)
            {
                return false;
            }

            projectRoot.DoNotifyChanges = false;
            viewModel.DoNotifyChanges = false;
            projectRoot.ObjectPathList = path;
            projectRoot.SelectedRootObject = path.First();
            projectRoot.SelectedChildObject = path.Count > 1 ? path.Last() : null;
            ConnectedObject selected = path.Last();
            viewModel.FileList = selected.FileList;
            viewModel.DisplayFileList = selected.FileList;
            foreach (ConnectedFile file in FindRememberedFiles(selected))
            {
                viewModel.SelectedFiles.Add(file);
            }
            viewModel.SelectedFile = viewModel.SelectedFiles.FirstOrDefault()?.Name ?? string.Empty;
            return true;
        }

        #endregion

        #region Export

        /// <summary>
        /// The user picks the folder and the name of the file to upload. Returns the name, or an
        /// empty string when cancelled; the local file to write is then
        /// <see cref="GetSelectedFullPathOutputFile"/>.
        /// </summary>
        public async Task<string> SelectFileAndLocation()
        {
            return await SelectOutput(false);
        }

        /// <summary>
        /// Rerun of an export: the remembered place and name are used again, or the user picks
        /// them anew when asked to (or when they are gone).
        /// </summary>
        public async Task<string> GetOrReselectFileAndLocation(bool showConnectorUi = false)
        {
            if (showConnectorUi)
            {
                return await SelectOutput(true);
            }
            if (!await m_Client.AuthenticateAndLogin())
            {
                return string.Empty;
            }
            if (string.IsNullOrEmpty(m_Options.OutPutFileName) || !await FindRememberedPath())
            {
                return await SelectOutput(false);
            }
            return Path.GetFileName(GetSelectedFullPathOutputFileFromOptions());
        }

        private async Task<string> SelectOutput(bool preselect)
        {
            if (!await m_Client.AuthenticateAndLogin())
            {
                return string.Empty;
            }

            ProjectRoot projectRoot = await LoadProjectRoot();
            var viewModel = new SelectFileViewModel(true, false)
            {
                DoSelectOutputFile = true,
                AdapterFilterList = m_Options.AdapterFilterList ?? new List<string>(),
                SelectedFilter = m_Options.SelectedFilter,
                SelectedFiles = new Collection<ConnectedFile>(),
                SelectedFile = Path.GetFileName(m_Options.OutPutFileName ?? string.Empty),
                FileDescription = m_FileDescription
            };
            List<ConnectedObject> path = preselect ? FindInTree(projectRoot) : null;
            if (path != null)
            {
                projectRoot.SelectedRootObject = path.First();
                projectRoot.SelectedChildObject = path.Count > 1 ? path.Last() : null;
                projectRoot.ObjectPathList = path;
            }
            if (!ShowDialog(projectRoot, viewModel, false) || string.IsNullOrEmpty(viewModel.SelectedFile))
            {
                return string.Empty;
            }

            m_SelectedPath = GetPath(projectRoot, projectRoot.SelectedChildObject ?? projectRoot.SelectedRootObject);
            if (!m_SelectedPath.Any())
            {
                return string.Empty;
            }
            m_FileDescription = viewModel.FileDescription ?? string.Empty;
            m_Options.OutPutFileName = Path.Combine(GetExportPathBase(), Path.GetFileName(viewModel.SelectedFile));
            Directory.CreateDirectory(GetExportPathBase());
            return Path.GetFileName(viewModel.SelectedFile);
        }

        /// <summary>
        /// The local file to write, as chosen by <see cref="SelectFileAndLocation"/>.
        /// </summary>
        public string GetSelectedFullPathOutputFile()
        {
            return m_Options.OutPutFileName;
        }

        /// <summary>
        /// The local file to write for the name in the options, without asking (task reruns).
        /// </summary>
        public string GetSelectedFullPathOutputFileFromOptions()
        {
            if (string.IsNullOrEmpty(m_Options.OutPutFileName))
            {
                return null;
            }
            Directory.CreateDirectory(GetExportPathBase());
            m_Options.OutPutFileName = Path.Combine(GetExportPathBase(), Path.GetFileName(m_Options.OutPutFileName));
            return m_Options.OutPutFileName;
        }

        /// <summary>
        /// The writer chose another local file than the one selected (folder based formats).
        /// </summary>
        public void UpdateOutPutFileName(string fileName)
        {
            m_Options.OutPutFileName = fileName;
        }

        /// <summary>
        /// Files written beside the output file that are uploaded with it.
        /// </summary>
        public void SetAdditionalFiles(IEnumerable<string> additionalFiles)
        {
            m_AdditionalFiles = additionalFiles?.ToList() ?? new List<string>();
        }

        /// <summary>
        /// Uploads the written file (and the additional files) to the selected place.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile()
        {
            if (!m_SelectedPath.Any() && (!await m_Client.AuthenticateAndLogin() || !await FindRememberedPath()))
            {
                return new UploadedFileInfoFail { UploadedSuccessfully = false, Filename = Path.GetFileName(m_Options.OutPutFileName) };
            }
            return await Upload();
        }

        /// <summary>
        /// Uploads the written file to the remembered place, signing in without showing anything.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFileAsBatch()
        {
            if (!await m_Client.AuthenticateAndLoginSilent() || !await FindRememberedPath())
            {
                return new UploadedFileInfoFail { UploadedSuccessfully = false, Filename = Path.GetFileName(m_Options.OutPutFileName) };
            }
            return await Upload();
        }

        private async Task<IUploadedFileInfo> Upload()
        {
            ConnectedObject root = m_SelectedPath.First();
            ConnectedObject selected = m_SelectedPath.Last();
            foreach (string file in m_AdditionalFiles.Where(File.Exists))
            {
                await m_Client.UploadFile(root, selected, Path.GetFileName(file), file);
            }
            return await m_Client.UploadFile(root, selected, Path.GetFileName(m_Options.OutPutFileName), m_Options.OutPutFileName, m_FileDescription);
        }

        #endregion

        #region The selection

        public string GetServiceProvider()
        {
            return m_Client.ServiceClientType;
        }

        /// <summary>
        /// The format filter chosen in the dialog, or the remembered one.
        /// </summary>
        public string GetSelectedFilter()
        {
            return m_SelectedFilter;
        }

        public string GetFirstPathListFirstName()
        {
            return m_SelectedPath.FirstOrDefault()?.Name;
        }

        /// <summary>
        /// The name of the nearest project on the selection path.
        /// </summary>
        public string GetSelectedProjectName()
        {
            return (m_SelectedPath.OfType<ConnectedProject>().LastOrDefault() ?? m_SelectedPath.FirstOrDefault())?.Name;
        }

        /// <summary>
        /// The names of the objects below the project.
        /// </summary>
        public List<string> GetObjectPathListFromSecond()
        {
            return m_SelectedPath.Skip(1).Select(obj => obj.Name).ToList();
        }

        /// <summary>
        /// The ids of the whole selection path, the project included.
        /// </summary>
        public List<string> GetIdPathList()
        {
            return m_SelectedPath.Select(obj => obj.Id).ToList();
        }

        public string GetSelectedRepositoryId()
        {
            return (m_Client as IRepositoryClient)?.GetRepositorySelection()?.SelectedRepositoryId ?? m_Options.SelectedRepositoryId;
        }

        /// <summary>
        /// The top-level object of the selection, as the root the files were fetched from.
        /// </summary>
        public ConnectedRoot GetSelectedRootInfo()
        {
            ConnectedObject root = m_SelectedPath.FirstOrDefault();
            return root == null ? null : new ConnectedRoot(root.Id, root.Name, (root as ConnectedProject)?.Location);
        }

        #endregion

        #region Tree

        /// <summary>
        /// The connection's top-level objects with every object below them, and their files, as
        /// the folder tree shows them all at once.
        /// </summary>
        private async Task<ProjectRoot> LoadProjectRoot()
        {
            var projectRoot = new ProjectRoot();
            List<ConnectedObject> roots = await m_Client.GetRootObjects();
            foreach (ConnectedObject root in roots)
            {
                await LoadChildren(root, root);
            }
            projectRoot.ConnectedChildrenList = new Collection<ConnectedObject>(roots);
            return projectRoot;
        }

        private async Task LoadChildren(ConnectedObject root, ConnectedObject parent)
        {
            if (parent == root)
            {
                await m_Client.UpdateChildObjects(root);
            }
            else
            {
                await m_Client.UpdateChildObjects(root, parent);
            }
            foreach (ConnectedObject child in parent.Children.Where(child => !(child is ConnectedFile)).ToList())
            {
                await LoadChildren(root, child);
            }
        }

        /// <summary>
        /// Finds the remembered path by loading the objects along it only. False when any step is
        /// missing.
        /// </summary>
        private async Task<bool> FindRememberedPath()
        {
            List<ConnectedObject> candidates = await m_Client.GetRootObjects();
            var path = new List<ConnectedObject>();
            int count = RememberedPathLength();
            for (int i = 0; i < count; i++)
            {
                ConnectedObject found = FindRemembered(candidates, i);
                if (found == null)
                {
                    m_Log.WarnFormat("Remembered connection path not found at step {0}", i);
                    return false;
                }
                path.Add(found);
                if (i == 0)
                {
                    await m_Client.UpdateChildObjects(found);
                }
                else
                {
                    await m_Client.UpdateChildObjects(path[0], found);
                }
                candidates = found.Children.ToList();
            }
            m_SelectedPath = path;
            return path.Any();
        }

        private List<ConnectedObject> FindInTree(ProjectRoot projectRoot)
        {
            IEnumerable<ConnectedObject> candidates = projectRoot.Children;
            var path = new List<ConnectedObject>();
            int count = RememberedPathLength();
            for (int i = 0; i < count; i++)
            {
                ConnectedObject found = FindRemembered(candidates, i);
                if (found == null)
                {
                    return null;
                }
                path.Add(found);
                candidates = found.Children;
            }
            return path.Any() ? path : null;
        }

        private int RememberedPathLength()
        {
            int byName = string.IsNullOrEmpty(m_Options.SelectedProject) ? 0 : 1 + (m_Options.SelectedObjectList?.Count ?? 0);
            return Math.Max(byName, m_Options.SelectedIdPathList?.Count ?? 0);
        }

        /// <summary>
        /// The candidate with the remembered id at this step of the path, else the one with the
        /// remembered name.
        /// </summary>
        private ConnectedObject FindRemembered(IEnumerable<ConnectedObject> candidates, int step)
        {
            string id = m_Options.SelectedIdPathList?.ElementAtOrDefault(step);
            string name = step == 0 ? m_Options.SelectedProject : m_Options.SelectedObjectList?.ElementAtOrDefault(step - 1);
            return candidates.FirstOrDefault(obj => id != null && obj.Id == id)
                ?? candidates.FirstOrDefault(obj => name != null && obj.Name == name);
        }

        /// <summary>
        /// The objects from the top of the tree down to the given one.
        /// </summary>
        private static List<ConnectedObject> GetPath(ConnectedObject parent, ConnectedObject target)
        {
            if (target == null)
            {
                return new List<ConnectedObject>();
            }
            foreach (ConnectedObject child in parent.Children)
            {
                if (child == target)
                {
                    return new List<ConnectedObject> { child };
                }
                List<ConnectedObject> below = GetPath(child, target);
                if (below.Any())
                {
                    below.Insert(0, child);
                    return below;
                }
            }
            return new List<ConnectedObject>();
        }

        private bool ShowDialog(ProjectRoot projectRoot, SelectFileViewModel viewModel, bool hasPreselection)
        {
            using (var dialog = new SelectFileFromConnectDialog(m_Client.ServiceClientName, projectRoot, viewModel, hasPreselection))
            {
                return dialog.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.OK;
            }
        }

        #endregion
    }
}
