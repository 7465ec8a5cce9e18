/*
 * Implements the application's data-service contract for Brimeto Connect: listing and creating
 * projects, browsing and creating folders, deleting folders and files, downloading files to a
 * local folder and uploading files from disk or memory. Most folder and file methods first resolve
 * a per-project client from the project's Id and Location, call that client's Files operations,
 * and map the results into ConnectedProject, ConnectedFolder or FolderItem. A null parent folder
 * is replaced by the project's root folder, taken from RootId. Login, project listing and uploads
 * catch failures, report them through the user logger and return null, an empty list or an
 * unsuccessful upload result; the other methods let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using log4net.Core;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data;
using Brimeto.Connect.Data.Sync;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Core.IO.ConnectionService;
using ConnectedFile = Cyvovo.Core.IO.ConnectionModel.ConnectedFile;
using Cyvovo.Beldalio.Extensions.BrimetoConnect.Properties;
using Project = Brimeto.Connect.Client.Models.Project;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    /// <summary>
    /// Adapter from the application's data-service contract to the Brimeto Connect client; every
    /// call goes through the one client built at construction.
    /// </summary>
    public class BrimetoDataService : IDataService
    {
        /// <summary>
        /// Diagnostic log for this class; messages meant for the user go through
        /// ApplicationBase.GetUserLogger instead.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly BrimetoConnectClient m_ConnectClient;

        public BrimetoDataService()
        {
            // The endpoint is the environment's Connect API address (BrimetoConnectApiUrl), fixed
            // when the service is built.
            this.m_ConnectClient = new BrimetoConnectClient(new Uri(ApplicationBase.Instance.Environment.EnvironmentInfo.BrimetoConnectApiUrl));
        }
        /// <summary>
        /// Lets the caller choose the Connect endpoint instead of the environment setting.
        /// </summary>
        public BrimetoDataService(Uri serviceUri)
        {
            this.m_ConnectClient = new BrimetoConnectClient(serviceUri);
        }

        /// <summary>
        /// Exchanges the identity access token for a Connect user; on any failure it reports the
        /// error to the user and returns null rather than throwing, so callers must check for null.
        /// </summary>
        public async Task<IConnectUser> LoginAsync(IAuthenticationResult authenticationResult)
        {
            try
            {
                var result = await m_ConnectClient.InitializeBrimetoConnectUserAsync(authenticationResult.AccessToken);
                return new BrimetoConnectUser(result);
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Properties.Resources.LoginNotSuccessfull, ex.Message);
                // For a TargetInvocationException this adds a second message carrying the inner
                // exception's text, so the underlying cause is shown as well.
                LoginAsyncDetailedErrorMessage(ex);
            }
            return null;
        }
        /// <summary>
        /// Does nothing for other exception types; for a TargetInvocationException it prefers the
        /// inner exception's message and falls back to the wrapper's own message when there is no
        /// inner one.
        /// </summary>
        private void LoginAsyncDetailedErrorMessage(Exception ex)
        {
            var tex = ex as TargetInvocationException;
            if (tex == null)
            {
                return;
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Properties.Resources.LoginNotSuccessfull, tex.InnerException != null ? tex.InnerException.Message : tex.Message);
        }
        /// <summary>
        /// Maps each remote project to a ConnectedProject that carries its root folder id, which
        /// the folder methods use when no parent folder is given. Any failure yields an empty list
        /// after a user-visible error, so an empty result can mean either no projects or a failed
        /// request.
        /// </summary>
        public async Task<List<ConnectedProject>> GetProjects()
        {
            try
            {
                List<ConnectedProject> projectList = (await m_ConnectClient.GetProjectsAsync().ConfigureAwait(false)).Select(project => new ConnectedProject { RootId = project.RootFolderIdentifier, Name = project.Name, Id = project.Identifier, Location = project.Location } ).ToList();
                return projectList.Any( ) ? projectList : new List<ConnectedProject>();
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Properties.Resources.UnableToGetProjects, ex.Message);
                return new List<ConnectedProject>();
            }
        }
        
        /// <summary>
        /// Sends only Name, Location and Description; the identifier returned by Connect is written
        /// back into the caller's object, which is then returned, so the argument itself is
        /// changed. Exceptions propagate.
        /// </summary>
        public async Task<ConnectedProject> CreateProject(ConnectedProject newProject)
        {
            var project = new Project { Name = newProject.Name, Location = newProject.Location, Description = newProject.Description };
            var resProject = await m_ConnectClient.CreateProjectAsync(project);
            newProject.Id = resProject.Identifier;
            return newProject;
        }
        /// <summary>
        /// Returns the parent folder's items as Connect reports them; GetFolderItemsAsync makes the
        /// same request but maps each item to a ConnectedFolder.
        /// </summary>
        public async Task<List<FolderItem>> GetFolderItems(ConnectedProject project, ConnectedFolder parrentFolder)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location= project.Location}).Result;

            // A null parent means the project root: a ConnectedFolder is built from RootId with
            // path "/", and only its Id is passed on.
            if (parrentFolder == null)
            {
                parrentFolder = new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };
            }
            return (await projectClient.Files.GetFolderItemsAsync(parrentFolder.Id).ConfigureAwait(false)).ToList();
        }
        public async Task<List<ConnectedFolder>> GetFolderItemsAsync(ConnectedProject project, ConnectedFolder parrentFolder)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location  }).Result;

            if (parrentFolder == null)
            {
                parrentFolder = new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };
            }


            // Keeps only Identifier, Name and VersionIdentifier, and turns every returned item
            // into a ConnectedFolder, since nothing is filtered by kind.
            return (await projectClient.Files.GetFolderItemsAsync(parrentFolder.Id).ConfigureAwait(false)).Select(f => new ConnectedFolder { Id = f.Identifier, Name = f.Name, VersionIdentifier = f.VersionIdentifier }).ToList();
        }

        /// <summary>
        /// Creates folderName under the parent, or under the project root when the parent is null,
        /// and returns the created item as Connect reports it; MakeFolderAsync does the same but
        /// returns a ConnectedFolder.
        /// </summary>
        public async Task<FolderItem> MakeFolder(ConnectedProject project, ConnectedFolder parrentFolder, string folderName)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            if (parrentFolder == null)
            {
                parrentFolder = new ConnectedFolder
                {
                    Id = project.RootId,
                    Path = "/",
                    RootFolder = true
                };
            }

            return await projectClient.Files.CreateFolderAsync(parrentFolder.Id, folderName).ConfigureAwait(false);
        }

        public async Task<ConnectedFolder> MakeFolderAsync(ConnectedProject project, ConnectedFolder parrentFolder, string folderName)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            if (parrentFolder == null)
            {
                parrentFolder = new ConnectedFolder
                {
                    Id = project.RootId, Path = "/", RootFolder = true
                };
            }

            var folder = await projectClient.Files.CreateFolderAsync(parrentFolder.Id, folderName).ConfigureAwait(false);

            // VersionIdentifier is kept because the delete methods take a folder version id, not
            // the folder Id.
            return new ConnectedFolder() { Id = folder.Identifier, Name = folder.Name, VersionIdentifier = folder.VersionIdentifier };
        }

        /// <summary>
        /// Deletes by folder version identifier, such as the VersionIdentifier from the listing or
        /// creation methods, not by folder Id. Unlike most methods here, it resumes on the captured
        /// context after the delete.
        /// </summary>
        public async Task DeleteFolder(ConnectedProject project, string folderVersionId)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            await projectClient.Files.DeleteFolderAsync(folderVersionId).ConfigureAwait(true);
        }
        /// <summary>
        /// Sends the same request as DeleteFolder.
        /// </summary>
        public async Task DeleteFolderAsync(ConnectedProject project, string folderVersionId)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            await projectClient.Files.DeleteFolderAsync(folderVersionId).ConfigureAwait(true);
        }

        /// <summary>
        /// Streams the file into outPath under its remote name, overwriting any existing file, and
        /// returns the local path paired with the file's Sequence as text. A name that would leave
        /// outPath makes GetDownloadPath throw before any local file is created.
        /// </summary>
        public async Task<Tuple<string, string>> DownloadFile(ConnectedProject project, ConnectedFile file, string outPath)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            using (var stream = await projectClient.Files.DownloadAsync(file.Id).ConfigureAwait(false))
            {
                string outFilename = GetDownloadPath(outPath, file.Name);

                using (var fileToSave = File.Create(outFilename))
                {
                    stream.CopyTo(fileToSave);
                }
                return new Tuple<string,string>(outFilename, file.Sequence.ToString());
            }
        }
        /// <summary>
        /// Deletes by the file's Version value rather than its Id.
        /// </summary>
        public async Task DeleteFile(ConnectedProject project, ConnectedFile file)
        {
            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            await projectClient.Files.DeleteFileAsync(file.Version).ConfigureAwait(false);
        }

        /// <summary>
        /// Downloads one file after another into outPath, collecting (local path, Sequence) pairs
        /// in input order. An exception on any file stops the loop and propagates, so files already
        /// written stay on disk and the list is not returned.
        /// </summary>
        public async Task<List<Tuple<string, string>>> DownloadFiles(ConnectedProject project, List<ConnectedFile> files, string outPath)
        {
            List<Tuple<string, string>> fileAndVersionPaths = new List<Tuple<string, string>>();

            var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;

            foreach (var file in files)
            {
                using (var stream = await projectClient.Files.DownloadAsync(file.Id).ConfigureAwait(false))
                {
                    string outFilename = GetDownloadPath(outPath, file.Name);

                    using (var fileToSave = File.Create(outFilename))
                    {
                        stream.CopyTo(fileToSave);
                    }

                    fileAndVersionPaths.Add(new Tuple<string, string>(outFilename, file.Sequence.ToString()));
                }
            }

            return fileAndVersionPaths;
        }
        /// <summary>
        /// Opens the file at path and uploads it as fileName into folder. Failures are not thrown:
        /// local file-access errors are reported by HandleUploadStreamException and anything else
        /// by HandleConnectAggregateException, after which the result has UploadedSuccessfully
        /// false and a null Item.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile(ConnectedProject project, ConnectedFolder folder, string fileName, string path, string fileDescription = "")
        {
            FolderItem folderItem = null;

            FileStream fileStream = null;
            try
            {
                 fileStream = File.OpenRead(path);

                // The project client is resolved only after the file is opened, so a missing or
                // unreadable local file fails before any Connect call is made.
                var projectClient = m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }).Result;
                folderItem = await projectClient.Files.UploadAsync(folder.Id, fileStream, fileName).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                if (!HandleUploadStreamException(ex, path))
                {
                    HandleConnectAggregateException(ex, Properties.Resources.UnableToUploadFile);
                }
            }
            finally
            {
                // Runs on every path, and the null check covers the case where File.OpenRead
                // itself threw.
                fileStream?.Close();
            }
            // Success is judged only by whether the upload returned an item.
            var uploadedInfo = new UploadedFileInfoConnect
            {
                UploadedSuccessfully = folderItem != null,
                Filename = fileName,
                Item = folderItem
            };
            return uploadedInfo;
        }

        /// <summary>
        /// Uploads an in-memory buffer, so every failure inside the try goes to
        /// HandleConnectAggregateException. A null bytes array throws from the MemoryStream
        /// constructor before the try block and reaches the caller.
        /// </summary>
        public async Task<IUploadedFileInfo> UploadFile(ConnectedProject project, ConnectedFolder folder, string fileName, byte[] bytes)
        {
            using (var byteStream = new MemoryStream(bytes))
            {
                FolderItem folderItem = null;

                try
                {
                    var projectClient = (await m_ConnectClient.GetProjectClientAsync(new Project { Identifier = project.Id, Location = project.Location }));
                    folderItem = await projectClient.Files.UploadAsync(folder.Id, byteStream, fileName).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    HandleConnectAggregateException(ex, Properties.Resources.UnableToUploadFile);
                } 

                var uploadedInfo = new UploadedFileInfoConnect
                {
                    UploadedSuccessfully = folderItem != null,
                    Filename = fileName,
                    Item = folderItem
                };
                return uploadedInfo;
            }
        }

        /// <summary>
        /// Joins outPath and fileName with a backslash and rejects names that resolve outside
        /// outPath. Both are normalised with Path.GetFullPath, the base with a trailing separator
        /// so C:\data cannot match C:\database\x; for example outPath C:\dl with fileName ..\a.txt
        /// resolves to C:\a.txt, which does not start with C:\dl\, so it throws. The length test
        /// also rejects an empty name, which resolves to the folder itself. The joined string is
        /// returned, not the normalised one.
        /// </summary>
        private static string GetDownloadPath(string outPath, string fileName)
        {
            string outFilename = outPath + "\\" + fileName;
            string baseFolder = Path.GetFullPath(outPath + "\\");
            string fullPath = Path.GetFullPath(outFilename);
            if (fullPath.Length <= baseFolder.Length || !fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException("The file name '" + fileName + "' leads outside the download folder.");
            }

            return outFilename;
        }

        /// <summary>
        /// Reuses local sync storage when a .storage file already exists in localStoragePath;
        /// otherwise the sync client creates the storage there.
        /// </summary>
        private async Task<IStorage> GetStorage(SyncClient remoteStorage, string localStoragePath)
        {
            IStorage newStorage = null;

            if (!File.Exists(localStoragePath + "\\" + ".storage"))
            {
                newStorage = await remoteStorage.CreateStorageAsync(localStoragePath).ConfigureAwait(true);
            }
            else
            {
                newStorage = new Storage(localStoragePath, null);

            }

            return newStorage;
        }

        /// <summary>
        /// Handles exceptions from opening or reading the local file. It returns true once it has
        /// reported one to both the diagnostic and the user log, and false so that the caller falls
        /// back to the generic Connect error.
        /// </summary>
        private bool HandleUploadStreamException(Exception e, string path)
        {
            // ArgumentNullException is excluded because it is also an ArgumentException and would
            // otherwise get the unreadable-file message.
            if (e is ArgumentException && !(e is ArgumentNullException))
            {
                m_Log.Error("Unable to read file to upload: " + e.Message);
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToReadFileForUpload, path, e.Message);
                return true;
            }

            if (e is ArgumentNullException)
            {
                m_Log.Error("No file to upload: " + e.Message);
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.NoFileToUpload, e.Message);
                return true;
            }

            // IOException also matches its subclasses, and can match stream errors raised during
            // the upload itself, which then get the file-upload message rather than the Connect
            // one.
            if (e is PathTooLongException || e is DirectoryNotFoundException || e is FileNotFoundException ||
                e is UnauthorizedAccessException ||
                e is DirectoryNotFoundException || e is NotSupportedException || e is IOException)
            {
                m_Log.Error("Unable to upload file : " + e.Message);
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(Resources.UnableToUploadFile, path, e.Message);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports errorMessage to the user, formatted with the exception's message. For an
        /// AggregateException, such as one thrown when a task is waited on synchronously, each
        /// inner message also goes to the diagnostic log. It returns true in both cases.
        /// </summary>
        private bool HandleConnectAggregateException(Exception e, string errorMessage)
        {
            if (e is AggregateException ae)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(errorMessage, ae.Message);
                foreach (var ex in ae.InnerExceptions)
                {
                    m_Log.Error(ex.Message);
                }

                return true;
            }
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).ErrorFormat(errorMessage, e.Message);
            return true;
        }
    }
}
