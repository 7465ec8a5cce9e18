/*
 * Connects the application's file-connection browser to a Brimeto data service and identity
 * service. Login first authenticates through the identity service and then passes that result to
 * the data service's login. After that, projects, folders and files are listed, downloaded,
 * uploaded and deleted through the data service. The listing methods sort the service's folder
 * items into connected folders and files by their type string, and the UpdateChildObjects
 * overloads fill a project or folder with them. The interface members take untyped connected
 * objects and find a folder's project in a dictionary that is filled whenever child folders are
 * listed through the interface, so a folder must be listed that way before the one-object
 * overloads can reach its files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using Cyvovo.Core.UI.Utils;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    /// <summary>
    /// Adapter between the application's connection-service interface and the Brimeto data and
    /// identity services. The constructor's arguments must be the Brimeto-specific implementations;
    /// every later call relies on them.
    /// </summary>
    public class BrimetoConnectServiceClient : IFileConnectionServiceClient
    {
        #region Private Parameters

        /// <summary>
        /// Null when the constructor's data service is not a BrimetoDataService. The listing
        /// methods then throw ArgumentNullException, and the other methods fail when they first
        /// call it.
        /// </summary>
        private BrimetoDataService m_DataService;
        /// <summary>
        /// Set by AuthenticateAndLogin and cleared by AccessManager_AccessChanged on a sign-out,
        /// error or undefined status; AuthenticationGrants reads through it.
        /// </summary>
        protected IAuthenticationResult m_AuthenticationResult;
        /// <summary>
        /// Null when the constructor's argument is not this identity service type.
        /// AuthenticateAndLogin then throws when it calls it, because only AggregateException is
        /// caught there.
        /// </summary>
        private BrimetoIdentityAuthenticationService m_AuthenticationService;
        /// <summary>
        /// Set by the data-service login; AuthenticateAndLogin reports success only when this ends
        /// up non-null.
        /// </summary>
        protected IConnectUser m_ConnectUser;
        /// <summary>
        /// The logger is named after this class, found by reflection on the declaring type of the
        /// static initializer.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Public Properties

        public IDataService DataService => m_DataService;

        public string RootName => "BrimetoProjects";

        /// <summary>
        /// Null until authentication succeeds, and null again after the access handler clears the
        /// result.
        /// </summary>
        public AuthenticationGrants AuthenticationGrants
        {
            get
            {
                return m_AuthenticationResult?.AuthenticationGrants;
            }
        }

        public bool DoNeedProjectNode => true;

        public ConnectionType ConnectionType => ConnectionType.FileSystem;

        /// <summary>
        /// The public property and the explicit interface member both read the same field, so they
        /// can never differ.
        /// </summary>
        public string ServiceClientName => m_ServiceClientName;

        string IConnectionServiceClient.ServiceClientType => m_ServiceClientType;

        string IConnectionServiceClient.ServiceClientName => m_ServiceClientName;

        /// <summary>
        /// These readonly fields are set when the object is constructed, before any property can
        /// read them, even though they are declared below those properties.
        /// </summary>
        protected readonly string m_ServiceClientType = "BrimetoConnect";
        protected readonly string m_ServiceClientName = "Brimeto Connect";

        #endregion

        #region Constructor

        /// <summary>
        /// Both casts use as, so an argument of another type becomes null here without throwing;
        /// the failure only shows on later calls.
        /// </summary>
        public BrimetoConnectServiceClient(IAuthenticationService authenticationService, IDataService dataService)
        {
            m_DataService = dataService as BrimetoDataService;
            m_AuthenticationService = authenticationService as BrimetoIdentityAuthenticationService;
        }

        #endregion

        /// <summary>
        /// Authentication has to come first because the data-service login takes its result.
        /// Returns false when no result comes back, and true only when the login produces a user.
        /// An AggregateException is shown to the user with its flattened message and gives false;
        /// any other exception reaches the caller.
        /// </summary>
        public virtual async Task<bool> AuthenticateAndLogin()
        {
            try
            {
                m_Log.Info("Authentication with Brimeto Id in progress");
                m_AuthenticationResult = m_AuthenticationService.AuthenticateWithBrimetoId();
                if (m_AuthenticationResult == null) return false;
                // The handler is subscribed only once a result exists; it ignores every access
                // change while no result is held.
                ApplicationBase.AccessManager.AccessChanged += AccessManager_AccessChanged;

                m_ConnectUser = await m_DataService.LoginAsync(m_AuthenticationResult);

                return m_ConnectUser != null;
            }
            catch (AggregateException e)
            {
                System.Windows.Forms.MessageBox.Show(e.Flatten().Message);
                return false;
            }

        }

        /// <summary>
        /// Runs exactly the interactive path, so a failure can still show a message box.
        /// </summary>
        public virtual async Task<bool> AuthenticateAndLoginSilent()
        {
            return await AuthenticateAndLogin();
        }

        /// <summary>
        /// SignedIn only logs and keeps the result, while SignedOut, Error and Undefined log and
        /// then clear it, which turns AuthenticationGrants null. Each case returns at once when no
        /// result is held, so UserInfo is never read from a null result. Any other status is
        /// ignored.
        /// </summary>
        private void AccessManager_AccessChanged(object sender, AccessEventArgs e)
        {
            switch (e.AccessResult.Status)
            {
                case AccessStatus.SignedOut:
                    if (m_AuthenticationResult == null) return;
                    m_Log.InfoFormat("User{0} signed out of BrimetoId Authentication", m_AuthenticationResult.UserInfo.FamilyName);
                    m_AuthenticationResult = null;
                    return;
                case AccessStatus.SignedIn:
                    if (m_AuthenticationResult == null) return;
                    m_Log.InfoFormat("User{0} signed in to BrimetoId Authentication", m_AuthenticationResult.UserInfo.FamilyName);
                    return;
                case AccessStatus.Error:
                    if (m_AuthenticationResult == null) return;
                    m_Log.InfoFormat("Access error for user {0} with BrimetoId Authentication", m_AuthenticationResult.UserInfo.FamilyName);
                    m_AuthenticationResult = null;
                    return;
                case AccessStatus.Undefined:
                    if (m_AuthenticationResult == null) return;
                    m_Log.InfoFormat("Undefined error for user {0} with BrimetoId Authentication", m_AuthenticationResult.UserInfo.FamilyName);
                    m_AuthenticationResult = null;
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Signs in through the access manager when not signed in. Returns null if there is still
        /// no current session after that attempt; otherwise it wraps the session in an identity
        /// result.
        /// </summary>
        private IAuthenticationResult AuthenticateWithBrimetoId()
        {
            if (!ApplicationBase.AccessManager.IsSignedIn)
            {
                ApplicationBase.AccessManager.SignIn();
            }
            if (ApplicationBase.AccessManager.CurrentSession == null) return null;
            return new BrimetoIdentityAuthenticationResult(ApplicationBase.AccessManager.CurrentSession);
        }

        /// <summary>
        /// Each project is tagged "Project" in place and added as the same instance, so the
        /// service's objects and this list share them. No projects gives an empty list.
        /// </summary>
        public async Task<List<ConnectedObject>> GetRootObjects()
        {
            var projects = await GetProjects();
            var projectObjects = new List<ConnectedObject>();

            foreach (var project in projects.Select(project => (ConnectedObject)project))
            {
                project.ObjectTypeIdentifier = "Project";
                projectObjects.Add(project);
            }

            return projectObjects;
        }

        /// <summary>
        /// Both lists are replaced by copies. A null or empty file list gives a new empty list
        /// rather than null. The instance passed in is marked as updated and returned.
        /// </summary>
        public async Task<ConnectedFolder> UpdateChildObjects(ConnectedProject selectedProject, ConnectedFolder selectedFolder)
        {
            var (folderList, fileList) = await GetAllFolderItems(selectedProject, selectedFolder);
            selectedFolder.FolderList = new(folderList);
            if (fileList != null && fileList.Any())
            {
                selectedFolder.FileList = new(fileList);
            }
            else selectedFolder.FileList = new();
            selectedFolder.IsChildrenUpdated = true;
            return selectedFolder;
        }

        /// <summary>
        /// Same steps as the folder overload, but passes a null folder, which GetAllFolderItems
        /// turns into a root folder built from the project's RootId.
        /// </summary>
        public async Task<ConnectedProject> UpdateChildObjects(ConnectedProject selectedProject)
        {
            var (folderList, fileList) = await GetAllFolderItems(selectedProject, null);
            selectedProject.FolderList = new(folderList);
            if (fileList != null && fileList.Any())
            {
                selectedProject.FileList = new(fileList);
            }
            else selectedProject.FileList = new();
            selectedProject.IsChildrenUpdated = true;
            return selectedProject;
        }

        /// <summary>
        /// The using block keeps the WaitCursor until the awaited call completes, because disposal
        /// runs after the await.
        /// </summary>
        public async Task<List<ConnectedProject>> GetProjects()
        {
            using (new WaitCursor())
            {
                m_Log.Info(Properties.Resources.FetchingProjects);
                return await m_DataService.GetProjects();
            }
        }

        /// <summary>
        /// Passes the project straight to the data service, with no wait cursor and no logging.
        /// </summary>
        public async Task<ConnectedProject> CreateProjectAsync(ConnectedProject newProject)
        {
            return await m_DataService.CreateProject(newProject);
        }

        /// <summary>
        /// Asks the service for the project's items with a null folder, then keeps only items whose
        /// type is exactly "FILE".
        /// </summary>
        public async Task<List<ConnectedFile>> GetFiles(ConnectedProject project)
        {
            using (new WaitCursor())
            {
                m_Log.Info(Properties.Resources.FetchingFiles);

                // This throws when the constructor received a data service that is not a
                // BrimetoDataService.
                BrimetoDataService service = m_DataService ?? throw new ArgumentNullException(nameof(service));

                return (await service.GetFolderItems(project, null)).Where(i => i.Type == "FILE").Select(FromFolderItemInfo).ToList();
            }
        }

        /// <summary>
        /// Both arguments are required. Unlike the project-only overload, a null folder throws here
        /// instead of meaning the root.
        /// </summary>
        public async Task<List<ConnectedFile>> GetFiles(ConnectedProject project, ConnectedFolder folder)
        {
            using (new WaitCursor())
            {
                m_Log.Info(Properties.Resources.FetchingFiles);

                if (project == null) throw new ArgumentNullException(nameof(project));
                if (folder == null) throw new ArgumentNullException(nameof(folder));

                BrimetoDataService service = m_DataService ?? throw new ArgumentNullException(nameof(service));

                return (await service.GetFolderItems(project, folder)).Where(i => i.Type == "FILE").Select(FromFolderItemInfo).ToList();
            }
        }

        /// <summary>
        /// Created falls back to the current local time, and Modified falls back to Created. An
        /// item with no dates gets the same current time for both; an item with only CreatedOn gets
        /// that value for both. ModifiedBy must be set, and its names are joined with one space:
        /// first name A and last name B give "A B".
        /// </summary>
        private static ConnectedFile FromFolderItemInfo(FolderItem file)
        {
            var created = file.CreatedOn?.DateTime ?? DateTime.Now;
            return new ConnectedFile
            {
                Created = created,
                Modified = file.ModifiedOn?.DateTime ?? created,
                Name = file.Name,
                Version = file.VersionIdentifier,
                Id = file.Identifier,
                ModifiedBy = file.ModifiedBy.FirstName + " " + file.ModifiedBy.LastName,
                Size = file.Size,
                Sequence = file.Revision.Value
            };
        }

        /// <summary>
        /// A null parentFolder means the project root, stood in by a folder with the project's
        /// RootId, path "/" and RootFolder set. One service call is split by type string, and items
        /// that are neither "FOLDER" nor "FILE" are dropped. A folder's path joins the parent's
        /// path and its name, so "Reports" under the root becomes "/Reports".
        /// </summary>
        public async Task<(List<ConnectedFolder>, List<ConnectedFile>)> GetAllFolderItems(ConnectedProject project,
            ConnectedFolder parentFolder)
        {
            using (new WaitCursor())
            {
                m_Log.Info(Properties.Resources.FetchingFolders);

                if (project == null) throw new ArgumentNullException(nameof(project));

                var defaultFolder = parentFolder ?? new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };

                BrimetoDataService service = m_DataService ?? throw new ArgumentNullException(nameof(service));
                var folderItems = await service.GetFolderItems(project, defaultFolder);
                List<ConnectedFolder> folders = (from folder in folderItems.Where(i => i.Type == "FOLDER") select new ConnectedFolder { Id = folder.Identifier, Name = folder.Name, ObjectTypeIdentifier = ConnectedFolder.FOLDER, Path = System.IO.Path.Combine(defaultFolder.Path, folder.Name) }).ToList();
                List<ConnectedFile> files = (from file in folderItems.Where(i => i.Type == "FILE") select FromFolderItemInfo(file)).ToList();
                return (folders, files);
            }
        }

        /// <summary>
        /// Same service call and root default as GetAllFolderItems, keeping only the folders.
        /// </summary>
        public async Task<List<ConnectedFolder>> GetFolders(ConnectedProject project, ConnectedFolder parentFolder)
        {
            using (new WaitCursor())
            {
                m_Log.Info(Properties.Resources.FetchingFolders);

                if (project == null) throw new ArgumentNullException(nameof(project));

                var defaultFolder = parentFolder ?? new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };

                BrimetoDataService service = m_DataService ?? throw new ArgumentNullException(nameof(service));


                return (from folder in (await service.GetFolderItems(project, defaultFolder)).Where(i => i.Type == "FOLDER") select new ConnectedFolder { Id = folder.Identifier, Name = folder.Name, ObjectTypeIdentifier = ConnectedFolder.FOLDER, Path = System.IO.Path.Combine(defaultFolder.Path, folder.Name) }).ToList();
            }
        }

        /// <summary>
        /// With ConfigureAwait(false), the rest of the method, including leaving the using block,
        /// need not resume on the caller's synchronization context. The interface wrappers read
        /// each tuple as (local path, revision).
        /// </summary>
        public async Task<List<Tuple<string, string>>> DownloadFiles(List<ConnectedFile> files, ConnectedProject project, string path)
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(Properties.Resources.DownloadFiles);
            using (new WaitCursor())
            {
                return await m_DataService.DownloadFiles(project, files, path).ConfigureAwait(false);
            }
        }

        public async Task<Tuple<string, string>> DownloadFile(ConnectedFile file, ConnectedProject project, string path)
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).InfoFormat(Properties.Resources.DownloadFile, file.Name);
            using (new WaitCursor())
            {
                return await m_DataService.DownloadFile(project, file, path).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Returns true whenever the service call completes; a failed delete reaches the caller
        /// only as an exception.
        /// </summary>
        public async Task<bool> DeleteFile(ConnectedFile file, ConnectedProject project)
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).InfoFormat(Properties.Resources.DownloadFile, file.Name);
            using (new WaitCursor())
            {
                await m_DataService.DeleteFile(project, file);
                return true;
            }
        }

        /// <summary>
        /// Forwards to the five-parameter overload below.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile(ConnectedProject project, ConnectedFolder folder, string fileName,
            string path, string fileDescription = "", bool generatePrefix = false)
        {
            return await UploadFile(project, folder, fileName, path, fileDescription);
        }


        /// <summary>
        /// With a null project, logs a warning to the user log and returns a failed result without
        /// contacting the service. A null folder means the project root, built from RootId.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile(ConnectedProject project, ConnectedFolder folder, string fileName,
            string path, string fileDescription = "")
        {
            var success = false;

            if (project == null)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Properties.Resources.UnableToUploadFileNoProject, fileName);
                return new UploadedFileInfoConnect()
                {
                    UploadedSuccessfully = success,
                    Filename = fileName,
                    Item = null
                };
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).InfoFormat(Properties.Resources.UploadFile, fileName);
            using (new WaitCursor())
            {
                folder ??= new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };
                return await m_DataService.UploadFile(project, folder, fileName, path, "");
            }
        }

        /// <summary>
        /// Uploads content from memory; a null folder is replaced by the project's root folder, as
        /// in the path overload.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile(ConnectedProject project, ConnectedFolder folder,
           string fileName, byte[] bytes, string fileDescription = "")
        {
            using (new WaitCursor())
            {
                folder ??= new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };
                return await m_DataService.UploadFile(project, folder, fileName, bytes);
            }
        }

        #region File connection

        // The folder tree and ConnectAccessController reach the client through
        // IFileConnectionServiceClient, on connected objects: the top-level objects are the
        // projects, the objects below them folders. Connect needs a folder's project to reach its
        // files, so the project of each folder listed is kept.
        private readonly Dictionary<string, ConnectedProject> m_ProjectOfFolder = new Dictionary<string, ConnectedProject>();

        /// <summary>
        /// A project is returned as is. A folder is looked up by its id, which throws
        /// KeyNotFoundException unless the interface's UpdateChildObjects listed that folder
        /// earlier.
        /// </summary>
        private ConnectedProject ProjectOf(ConnectedObject obj)
        {
            return obj as ConnectedProject ?? m_ProjectOfFolder[obj.Id];
        }

        /// <summary>
        /// Refreshes through the interface overload so the child folders get recorded, then returns
        /// a copy of the parent's Children.
        /// </summary>
        async Task<List<ConnectedObject>> IFileConnectionServiceClient.GetChildObjects(ConnectedObject rootObject, ConnectedObject parentObj)
        {
            ConnectedObject parent = await ((IFileConnectionServiceClient)this).UpdateChildObjects(rootObject, parentObj);
            return parent.Children.ToList();
        }

        /// <summary>
        /// When parentObject is a project, ProjectOf returns the project itself, so it is passed as
        /// both project and parent and its root gets listed.
        /// </summary>
        async Task<ConnectedObject> IFileConnectionServiceClient.UpdateChildObjects(ConnectedObject parentObject)
        {
            return await ((IFileConnectionServiceClient)this).UpdateChildObjects(ProjectOf(parentObject), parentObject);
        }

        /// <summary>
        /// projectObject must be a ConnectedProject, or the cast throws InvalidCastException. A
        /// folder parent lists that folder and anything else lists the project root. Each direct
        /// child folder's id is then mapped to the project, overwriting any earlier entry for the
        /// same id.
        /// </summary>
        async Task<ConnectedObject> IFileConnectionServiceClient.UpdateChildObjects(ConnectedObject projectObject, ConnectedObject parentObject)
        {
            var project = (ConnectedProject)projectObject;
            ConnectedObject parent = parentObject is ConnectedFolder folder
                ? await UpdateChildObjects(project, folder)
                : await UpdateChildObjects(project);
            foreach (ConnectedFolder child in parent.FolderList)
            {
                m_ProjectOfFolder[child.Id] = project;
            }
            return parent;
        }

        /// <summary>
        /// rootObject must be a project; any selection that is not a folder lists the project's
        /// root files.
        /// </summary>
        async Task<List<ConnectedFile>> IFileConnectionServiceClient.GetFiles(ConnectedObject rootObject, ConnectedObject selectedObject)
        {
            return selectedObject is ConnectedFolder folder
                ? await GetFiles((ConnectedProject)rootObject, folder)
                : await GetFiles((ConnectedProject)rootObject);
        }

        /// <summary>
        /// The selection must be a project or a folder already recorded by an interface listing.
        /// </summary>
        async Task<List<ConnectedFile>> IFileConnectionServiceClient.GetFiles(ConnectedObject selectedObject)
        {
            return await ((IFileConnectionServiceClient)this).GetFiles(ProjectOf(selectedObject), selectedObject);
        }

        /// <summary>
        /// Builds a project from the root info and files that carry only an id and a name. The
        /// paths are copied back by index, which relies on the results coming back in the same
        /// order as the files. The caller's list is changed in place and returned.
        /// </summary>
        async Task<List<SelectedFileInfo>> IFileConnectionServiceClient.DownloadFiles(IConnectedRoot rootInfo, List<SelectedFileInfo> filesInfo, string outPath)
        {
            var project = new ConnectedProject { Id = rootInfo.Id, Name = rootInfo.Name, Location = rootInfo.Location };
            var files = filesInfo.Select(info => new ConnectedFile { Id = info.Id, Name = info.Name }).ToList();
            List<Tuple<string, string>> downloaded = await DownloadFiles(files, project, outPath);
            // The files are fetched by id, each in the revision the caller names.
            for (int i = 0; i < downloaded.Count; i++)
            {
                filesInfo[i].FilePath = downloaded[i].Item1;
            }
            return filesInfo;
        }

        /// <summary>
        /// Each file is paired with the result at the same index; fewer results than files throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        async Task<List<SelectedFileInfo>> IFileConnectionServiceClient.DownloadFiles(List<ConnectedFile> files, ConnectedObject selectedObject, string path)
        {
            List<Tuple<string, string>> downloaded = await DownloadFiles(files, ProjectOf(selectedObject), path);
            return files.Select((file, i) => new SelectedFileInfo { Id = file.Id, Name = file.Name, FilePath = downloaded[i].Item1, Revision = downloaded[i].Item2 }).ToList();
        }

        /// <summary>
        /// Item1 of the result becomes the local path and Item2 the revision.
        /// </summary>
        async Task<SelectedFileInfo> IFileConnectionServiceClient.DownloadFile(ConnectedFile file, ConnectedObject selectedObject, string path)
        {
            Tuple<string, string> downloaded = await DownloadFile(file, ProjectOf(selectedObject), path);
            return new SelectedFileInfo { Id = file.Id, Name = file.Name, FilePath = downloaded.Item1, Revision = downloaded.Item2 };
        }

        /// <summary>
        /// rootObject must be a project; a selection that is not a folder becomes a null folder,
        /// which means the project root.
        /// </summary>
        Task<IUploadedFileInfo> IFileConnectionServiceClient.UploadFile(ConnectedObject rootObject, ConnectedObject selectedObject, string filename, string path, string fileDescription, bool generatePrefix)
        {
            return UploadFile((ConnectedProject)rootObject, selectedObject as ConnectedFolder, filename, path, fileDescription, generatePrefix);
        }

        /// <summary>
        /// Same casts as the path overload; a selection that is not a folder uploads to the project
        /// root.
        /// </summary>
        Task<IUploadedFileInfo> IFileConnectionServiceClient.UploadFile(ConnectedObject rootObject, ConnectedObject selectedObject, string filename, byte[] bytes, string fileDescription)
        {
            return UploadFile((ConnectedProject)rootObject, selectedObject as ConnectedFolder, filename, bytes, fileDescription);
        }

        #endregion
    }

    /// <summary>
    /// Wraps the client library's user type of the same simple name, which is why that type is
    /// fully qualified here. Token and id are read from the wrapped user on every access, not
    /// copied.
    /// </summary>
    public class BrimetoConnectUser : IConnectUser
	{
        #region Construction
        public BrimetoConnectUser(Brimeto.Connect.Client.BrimetoConnectUser brimetoConnectUser)
        {
            m_BrimetoConnectUser = brimetoConnectUser;
        }
        #endregion Construction

        #region IConnectUser
        public string AuthenticationToken => m_BrimetoConnectUser.AuthenticationToken;
        public string UserId => m_BrimetoConnectUser.UserId;
        #endregion IConnectUser

        #region Private
        private readonly Brimeto.Connect.Client.BrimetoConnectUser m_BrimetoConnectUser;
        #endregion Private
    }
}
