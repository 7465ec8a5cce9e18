/*
 * Publishes a Novapoint presentation task to an Easy Access project as a TRIMBIM presentation.
 * PublishAsync runs one linear pipeline. It gets an API access token and the publishing user,
 * builds a blob storage helper from decrypted storage details, exports the task to TRIMBIM files
 * and compresses them. It then makes a thumbnail from the export screenshot, replaces or creates
 * the presentation record, and cleans up local files. The helpers built in the constructor share
 * one TrimbimFileStorageHelper, so export, compression, upload and cleanup all resolve the same
 * per-task paths. The access token, storage information and blob helper are fields overwritten on
 * each PublishAsync call, so concurrent calls on one instance share them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.IO.Compression;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using CyvovoWebServices.EasyAccess;
using CyvovoWebServices.EasyAccess.Models;
using CyvovoWebServices.Helpers;
using CyvovoWebServices.VPS;
using CyvovoWebServices.VPS.Models;
using CyvovoWebServices.VPS.Models.EasyAccess;
using CyvovoWebServices.VPS.Models.CyvovoID;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Application;
using System.Xml.Linq;
using EasyAccess_DAL.Models;
using Brimeto.Novapoint.Trimbim;
using Cyvovo.Novapoint.Extensions.Domain.Utils;
using Cyvovo.Novapoint.Extensions.EasyAccess.Helpers;
using Cyvovo.Novapoint.Extensions.EasyAccess.Properties;
using Microsoft.AspNet.SignalR.Client.Http;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    class TrimbimAdapter : IPresentationExporterAdapter
    {
        /// <summary>
        /// Being private, it leaves the six-argument constructor as the only way to create an
        /// adapter.
        /// </summary>
        private TrimbimAdapter() { }

        /// <summary>
        /// The cache path and the three suffixes go only into the file storage helper; the
        /// compression and presentation-task helpers receive that same instance rather than their
        /// own.
        /// </summary>
        public TrimbimAdapter(string id_token, string cyvovoIDPassword, string trimbimModelsCachePath, 
            string trimbimFileExtension, string zipFileSuffix, string thumbnailFileSuffix)
        {
            this.ID_Token = id_token;
            this.TrimbimFileStorageHelper = new TrimbimFileStorageHelper(trimbimModelsCachePath, trimbimFileExtension, zipFileSuffix, thumbnailFileSuffix);
            this.CompressionHelper = new CompressionHelper(TrimbimFileStorageHelper: this.TrimbimFileStorageHelper);
            this.PresentationTaskHelper = new PresentationTaskHelper(TrimbimFileStorageHelper: this.TrimbimFileStorageHelper);
            this.EasyAccessApiProxy = new EasyAccessAPIProxy(baseUrl: "https://web.example");
            this.VPSProxy = new VPSProxy(cyvovoIDPassword:string.Empty, id_token: id_token);
        }

        private string ID_Token { get; set; }
        private TrimbimFileStorageHelper TrimbimFileStorageHelper { get; set; }
        /// <summary>
        /// Stays null until PublishAsync has fetched the storage information, and is rebuilt on
        /// every call.
        /// </summary>
        private AzureBlobStorageHelper AzureBlobStorageHelper { get; set; }
        private CompressionHelper CompressionHelper { get; set; }
        private PresentationTaskHelper PresentationTaskHelper { get; set; }
        private EasyAccessAPIProxy EasyAccessApiProxy { get; set; }
        private string PresentationsApiAccessToken { get; set; }
        private StorageInformation StorageInformation { get; set; }
        private VPSProxy VPSProxy { get; set; }

        public EasyAccessPublishingResult Publish(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject)
        {
            return new EasyAccessPublishingResult
            {
                Succeeded = false,
                Message = Resources.Error_NotImplemented
            };
        }

        /// <summary>
        /// Returns a failure result for null inputs, a failed export, failed compression or a
        /// missing user, and throws OperationCanceledException when cancellation is observed
        /// between steps. Progress moves through 10, 20, 40, 65, 80, 94, 96 and 100 as each stage
        /// starts, so a caller's bar never goes backwards.
        /// </summary>
        public async Task<EasyAccessPublishingResult> PublishAsync(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject, IProgress<EasyAccessPublishingProgress> progress, CancellationToken cancellationToken)
        {
            // Both null checks return before any progress is reported or any request is made.
            if (novapointPresentationTask == null)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = Resources.Error_NoPresentationTask
                };
            }

            if (easyAccessProject == null)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = Resources.Error_NoEasyAccessProject,
                };
            }

            progress.Report(new EasyAccessPublishingProgress(10, Resources.Progress_Requesting));

            // The token is requested with the current session's id token and is sent with every
            // later Easy Access API call in this method.
            PresentationsApiAccessToken = await EasyAccessApiProxy.RequestAccessTokenFromIdToken(ApplicationBase.AccessManager.CurrentSession.Id_token);

            // A null user ends publishing with Error_API; otherwise its UserID is later stored as
            // the presentation's PublisherUserId.
            VPSUserDTO user = await VPSProxy.GetUser(null, null);
            if (user == null)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = Resources.Error_API
                };
            }

            // The storage key, account name and container name arrive encrypted, and each is
            // decrypted with SimpleAES before the blob helper is built from them.
            StorageInformation = await EasyAccessApiProxy.GetTrimbimStorageInformation(PresentationsApiAccessToken);
            var simpleAES = new SimpleAES();
            AzureBlobStorageHelper = new AzureBlobStorageHelper(
                simpleAES.DecryptString(StorageInformation.StorageKey),
                simpleAES.DecryptString(StorageInformation.AccountName),
                simpleAES.DecryptString(StorageInformation.ContainerName));
            
            progress.Report(new EasyAccessPublishingProgress(20, Resources.Progress_Producing));

            // The export runs on the thread pool; the token only stops it from starting and is not
            // checked while ExportTRIMBIM runs.
            var presentationTaskExporterResult = await Task.Run(() =>
            {
                return PresentationTaskHelper.ExportTRIMBIM(novapointPresentationTask);
            }, cancellationToken);

            if (!presentationTaskExporterResult.Success)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = Resources.Error_TRIMBIM_Export
                };
            }
            // From here on, cancellation throws instead of returning a failure result, so callers
            // must handle OperationCanceledException.
            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(40, Resources.Progress_Compressing));

            // Compresses the task's TRIMBIM model files directory into its compressed folder path;
            // the upload below recomputes that same compressed path from the task.
            bool compressionSucceeded = await Task.Run(() =>
            {
                return CompressionHelper.CompressDirectoryTrimbim(TrimbimFileStorageHelper.CreateTRIMBIMModelFilesDirectory(novapointPresentationTask), TrimbimFileStorageHelper.CreateCompressedFolderPath(novapointPresentationTask));
            }, cancellationToken);

            if (!compressionSucceeded)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = Resources.Error_Compression
                };
            }

            progress.Report(new EasyAccessPublishingProgress(65, Resources.Progress_Thumbnail));

            string base64Thumbnail;
            // Reads the whole screenshot file written by the export and sends its bytes to the
            // API, which returns the thumbnail as a base64 string that is stored on the
            // presentation.
            byte[] bytes = System.IO.File.ReadAllBytes(presentationTaskExporterResult.ScreenshotPath);
            base64Thumbnail = await EasyAccessApiProxy.MakeThumbnail(bytes, PresentationsApiAccessToken);
            Console.WriteLine(base64Thumbnail);

            // Presentation ids are the task Guid plus "_TRIMBIM", so a task with Guid G maps to id
            // G_TRIMBIM in the project, and republishing finds the earlier record.
            Presentation existingPresentation = await EasyAccessApiProxy.GetPresentation(easyAccessProject.Id, novapointPresentationTask.Guid + "_TRIMBIM", PresentationsApiAccessToken);

            // Old blobs are deleted only for a found presentation of type TRIMBIM; a record with
            // this id but another type keeps its blobs and leads to the create branch below.
            if (existingPresentation != null && existingPresentation.Type == "TRIMBIM")
            {
                await AzureBlobStorageHelper.DeleteModels(existingPresentation);
            }

            cancellationToken.ThrowIfCancellationRequested();
            
            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(80, Resources.Progress_Publishing));

            // Publish to Azure Blob Storage.
            AzureBlobUploadResult uploadResult = await AzureBlobStorageHelper.Upload(TrimbimFileStorageHelper.CreateCompressedFolderPath(novapointPresentationTask), easyAccessProject, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(94, Resources.Progress_Publishing));

            // The main model URL is built from the task and the upload result, and is used both on
            // the presentation and in the returned result.
            var mainModelUrl = TrimbimFileStorageHelper.CreateMainModelUrl(novapointPresentationTask, uploadResult);

            // The same type test used before the upload decides between updating and creating, so
            // the record whose blobs were deleted is the one updated.
            if (existingPresentation != null && existingPresentation.Type == "TRIMBIM") // Update the corresponding Presentation
            {
                existingPresentation.Thumbnail = base64Thumbnail;
                existingPresentation.ModelUrl = mainModelUrl;
                // Task must be a QuadriTaskType; any other type makes this cast throw
                // InvalidCastException, and the create branch casts the same way.
                existingPresentation.Path = ((QuadriTaskType)novapointPresentationTask.Task).Path;
                existingPresentation.BaseUrl = uploadResult.BasePathUrl;
                existingPresentation.Name = novapointPresentationTask.Name;
                existingPresentation.Enabled = true;
                existingPresentation.Type = "TRIMBIM";
                existingPresentation.PublisherName = ApplicationBase.AccessManager.CurrentSession.User.FullName;
                existingPresentation.PublisherUserId = user.UserID;
                existingPresentation.NovapointVersion = ApplicationBase.ApplicationVersion.ToString();
                existingPresentation.ExporterVersion = (double)PresentationTaskHelper.ExporterVersion;
                await EasyAccessApiProxy.PutPresentation(easyAccessProject.Id, existingPresentation, PresentationsApiAccessToken);
            }
            else // Create a new Presentation
            {
                // CreationDate and ProjectId are set only when creating, so an update keeps the
                // record's original creation date.
                Presentation presentationToAdd = new Presentation
                {
                    CreationDate = DateTime.Now,
                    ProjectId = easyAccessProject.Id,
                    Enabled = true,
                    Id = novapointPresentationTask.Guid + "_TRIMBIM",
                    ModelUrl = mainModelUrl,
                    BaseUrl = uploadResult.BasePathUrl,
                    Path = ((QuadriTaskType)novapointPresentationTask.Task).Path,
                    Thumbnail = base64Thumbnail,
                    Name = novapointPresentationTask.Name,
                    Type = "TRIMBIM",
                    PublisherName = ApplicationBase.AccessManager.CurrentSession.User.FullName,
                    PublisherUserId = user.UserID,
                    NovapointVersion = ApplicationBase.ApplicationVersion.ToString(),
                    ExporterVersion = (double)PresentationTaskHelper.ExporterVersion,
                };
                await EasyAccessApiProxy.PostPresentation(easyAccessProject.Id, presentationToAdd, PresentationsApiAccessToken);
            }

            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(96, Resources.Progress_Cleanup));

            // Local files are removed only on this path; earlier failure returns and cancellations
            // leave them in place.
            TrimbimFileStorageHelper.Cleanup(novapointPresentationTask);

            progress.Report(new EasyAccessPublishingProgress(100, Resources.Progress_Finished));
            // EasyAccessPresentationUrl is built from the task and the project, so the caller gets
            // the address of the published presentation alongside the model URL.
            return new EasyAccessPublishingResult
            {
                Succeeded = true,
                Message = string.Format(Resources.Message_PublishingFinished, novapointPresentationTask.Name),
                ModelUrl = mainModelUrl,
                EasyAccessPresentationUrl = TrimbimFileStorageHelper.CreateEasyAccessPresentationUrl(novapointPresentationTask, easyAccessProject)
            };
        }
    }
}
