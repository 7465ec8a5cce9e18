/*
 * Publishes a Novapoint presentation task to EasyAccess as an OSGJS model. PublishAsync checks its
 * inputs and the sign-in state, then trades the session id token for an API access token and reads
 * the encrypted blob storage settings. It exports the task to OSGJS files on a background task,
 * compresses the model folder, builds a thumbnail and uploads the archive to Azure blob storage.
 * Finally it updates or creates the presentation record and deletes the local files. The access
 * token, storage information and blob helper are stored on the instance by each call, and later
 * steps read them from there.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using log4net.Core;
using CyvovoWebServices.EasyAccess;
using CyvovoWebServices.EasyAccess.Models;
using CyvovoWebServices.Helpers;
using CyvovoWebServices.VPS;
using CyvovoWebServices.VPS.Models.EasyAccess;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.EasyAccess.Helpers;
using Cyvovo.Novapoint.Core.Export;
using Cyvovo.Novapoint.Extensions.EasyAccess.Properties;
using EasyAccess_DAL.Models;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    /// <summary>
    /// Exporter determined for OSGJS format.
    /// </summary>
    internal class OSGJSAdapter : IPresentationExporterAdapter
    {
        /// <summary>
        /// OSGJSAdapter constructor
        /// </summary>
        /// <param name="id_token">Authentication token for API access.</param>
        /// <param name="osgjsModelsCachePath">OSGJS models cache export path.</param>
        /// <param name="osgjsFileExtension">File extension for OSGJS models produced.</param>
        /// <param name="binFileExtension">File extension for OSGJS binary models produced.</param>
        /// <param name="gZipFileSuffix">Suffix for OSGJS zipped directories.</param>
        /// <param name="thumbnailFileSuffix">Suffix for OSGJS thumbnail.</param>
        public OSGJSAdapter(string id_token, string osgjsModelsCachePath, string osgjsFileExtension, string binFileExtension, string gZipFileSuffix, string thumbnailFileSuffix)
        {
            ID_Token = id_token;
            // FileStorageHelper is built first because the compression and task helpers both take
            // it; every path for a task comes from this one instance.
            FileStorageHelper = new FileStorageHelper(osgjsModelsCachePath, osgjsFileExtension, binFileExtension, gZipFileSuffix, thumbnailFileSuffix);
            CompressionHelper = new CompressionHelper(FileStorageHelper, null);
            PresentationTaskHelper = new PresentationTaskHelper(FileStorageHelper, null);

            EasyAccessApiProxy = new EasyAccessAPIProxy("https://presentations-api.example");
            VPSProxy = new VPSProxy("");
        }

        public EasyAccessPublishingResult Publish(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject)
        {
            return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_NotImplemented };
        }

        /// <summary>
        /// Input and sign-in failures return a result with Succeeded false and a resource message
        /// instead of throwing, while cancellation surfaces as an OperationCanceledException.
        /// progress is reported without a null check, so callers must pass one.
        /// </summary>
        public async Task<EasyAccessPublishingResult> PublishAsync(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject, IProgress<EasyAccessPublishingProgress> progress, CancellationToken cancellationToken)
        {
            // Both null checks run before any progress is reported, so a rejected call leaves the
            // progress bar untouched.
            if (novapointPresentationTask == null)
                return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_NoPresentationTask };
            if (easyAccessProject == null)
                return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_NoEasyAccessProject };

            progress.Report(new EasyAccessPublishingProgress(10, Resources.Progress_Requesting));

            // Only the sign-in state is checked here; the session's id token, user name and user
            // ID are read again later in the call.
            var am = ApplicationBase.AccessManager;
            if (!am.IsSignedIn)
                return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_API };

            // The access token has to come first, because GetStorageInformation and every later
            // API call send it.
            PresentationsApiAccessToken = await EasyAccessApiProxy.RequestAccessTokenFromIdToken(am.CurrentSession.Id_token);
            StorageInformation = await EasyAccessApiProxy.GetStorageInformation(PresentationsApiAccessToken);

            SimpleAES encryptor = new SimpleAES();
            // Storage key, account name and container name arrive encrypted and are decrypted
            // here; the blob helper is rebuilt on every publish from these values.
            AzureBlobStorageHelper = new AzureBlobStorageHelper(encryptor.DecryptString(StorageInformation.StorageKey),
                                                                encryptor.DecryptString(StorageInformation.AccountName),
                                                                encryptor.DecryptString(StorageInformation.ContainerName));

            progress.Report(new EasyAccessPublishingProgress(20, Resources.Progress_Producing));
            // Task.Run keeps the export off the caller's thread; its token only stops the work if
            // it is cancelled before the work starts, hence the explicit check after it.
            var exporterResult = await Task.Run(() => PresentationTaskHelper.ExportOSGJS(novapointPresentationTask), cancellationToken);
            if (!exporterResult.Success)
                return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_OSGJS_Export };

            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(40, Resources.Progress_Compressing));
            // The archive target comes from CreateCompressedFolderPath, which is called again for
            // the upload, so both calls must give the same path for the same task.
            var s = await Task.Run(() => CompressionHelper.CompressDirectory(FileStorageHelper.CreateOSGJSModelFilesDirectory(novapointPresentationTask),
                                                                             FileStorageHelper.CreateCompressedFolderPath(novapointPresentationTask)),
                                   cancellationToken);
            if (!s)
                return new EasyAccessPublishingResult { Succeeded = false, Message = Resources.Error_Compression };

            progress.Report(new EasyAccessPublishingProgress(65, Resources.Progress_Thumbnail));

            // The screenshot written by the export is sent to the API, which returns the base64
            // thumbnail that is stored on the presentation record.
            var thumbnailBytes = File.ReadAllBytes(exporterResult.ScreenshotPath);
            var base64Thumbnail = await EasyAccessApiProxy.MakeThumbnail(thumbnailBytes, PresentationsApiAccessToken);
            System.Console.WriteLine(base64Thumbnail);

            // The lookup key is the task Guid as a string, the same value a new presentation gets
            // as its Id. A hit of any type other than "OSGJS" counts as no existing presentation
            // and leads to a new post.
            var existingPresentation = await EasyAccessApiProxy.GetPresentation(easyAccessProject.Id, novapointPresentationTask.Guid.ToString(), PresentationsApiAccessToken);
            if (existingPresentation != null && existingPresentation.Type == "OSGJS")
            {
                // Proceed as task existed already..
                // Remove all previous models before uploading any new.
                await AzureBlobStorageHelper.DeleteModels(existingPresentation);
            }
            cancellationToken.ThrowIfCancellationRequested();

            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(80, Resources.Progress_Publishing));

            // The upload result supplies BasePathUrl for the record and feeds the model URL built
            // below.
            AzureBlobUploadResult res = await AzureBlobStorageHelper.Upload(FileStorageHelper.CreateCompressedFolderPath(novapointPresentationTask),
                easyAccessProject, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(94, Resources.Progress_Publishing));

            var modelUrl = FileStorageHelper.CreateMainModelUrl(novapointPresentationTask, res);

            // If an existing OSGJS Task is existing already it will be updated, otherwise a new
            // PresentationTask will be added to EasyAccess.
            if (existingPresentation != null && existingPresentation.Type == "OSGJS")
            {
                // Proceed as task existed already..
                // Patch thumbnail for associated presentation task in EasyAccess..
                existingPresentation.Thumbnail = base64Thumbnail;
                // Every published field of the existing record is overwritten, and Enabled is set
                // to true, so a disabled presentation becomes visible again after republishing.
                existingPresentation.ModelUrl = modelUrl;
                existingPresentation.Path = novapointPresentationTask.Task.Path;
                existingPresentation.BaseUrl = res.BasePathUrl;
                existingPresentation.Name = novapointPresentationTask.Name;
                existingPresentation.Enabled = true;
                existingPresentation.Type = "OSGJS";
                existingPresentation.PublisherName = am.CurrentSession.User.FullName;
                existingPresentation.PublisherUserId = am.CurrentSession.User.ID;
                existingPresentation.NovapointVersion = ApplicationBase.ApplicationVersion.ToString();
                existingPresentation.ExporterVersion = PresentationTaskHelper.ExporterVersion;

                // Update task model in EasyAccess..
                await EasyAccessApiProxy.PutPresentation(easyAccessProject.Id, existingPresentation, PresentationsApiAccessToken);
            }
            else
            {
                // Id is the task Guid, so the next publish of the same task finds this record in
                // GetPresentation and takes the update branch.
                Presentation multimediaPresentation = new Presentation()
                {
                    CreationDate = System.DateTime.Now,
                    ProjectId = easyAccessProject.Id,
                    Enabled = true,
                    Id = novapointPresentationTask.Guid.ToString(),
                    ModelUrl = modelUrl,
                    BaseUrl = res.BasePathUrl,
                    Path = novapointPresentationTask.Task.Path,
                    Thumbnail = base64Thumbnail,
                    Name = novapointPresentationTask.Name,
                    Type = "OSGJS",
                    PublisherName = am.CurrentSession.User.FullName,
                    PublisherUserId = am.CurrentSession.User.ID,
                    NovapointVersion = ApplicationBase.ApplicationVersion.ToString(),
                    ExporterVersion = PresentationTaskHelper.ExporterVersion
                };

                // Publish task model to EasyAccess..
                await EasyAccessApiProxy.PostPresentation(easyAccessProject.Id, multimediaPresentation, PresentationsApiAccessToken);
            }
            // Cancelling after this check no longer stops the publish; cancelling earlier leaves
            // the local export and archive files in place, because Cleanup runs only here.
            cancellationToken.ThrowIfCancellationRequested();

            progress.Report(new EasyAccessPublishingProgress(96, Resources.Progress_Cleanup));
            // Removes the local export and archive files for this task only after the presentation
            // record has been written.
            FileStorageHelper.Cleanup(novapointPresentationTask);

            progress.Report(new EasyAccessPublishingProgress(100, Resources.Progress_Finished));

            // The success message is formatted with the task name; both URLs are returned so
            // callers can open the published model or presentation.
            return new EasyAccessPublishingResult { Succeeded = true, Message = string.Format(Resources.Message_PublishingFinished, novapointPresentationTask.Name), ModelUrl = modelUrl, EasyAccessPresentationUrl = FileStorageHelper.CreateEasyAccessPresentationUrl(novapointPresentationTask, easyAccessProject) };
        }

        /// <summary>
        /// Private, so an adapter can only be created with the cache settings and file extensions.
        /// </summary>
        private OSGJSAdapter() { }

        private string ID_Token { get; set; }

        // Helpers
        private FileStorageHelper FileStorageHelper { get; set; }
        /// <summary>
        /// Null until PublishAsync reaches the storage step; it is replaced on each call.
        /// </summary>
        private AzureBlobStorageHelper AzureBlobStorageHelper { get; set; }
        private CompressionHelper CompressionHelper { get; set; }
        private PresentationTaskHelper PresentationTaskHelper { get; set; }

        // Api proxies
        private EasyAccessAPIProxy EasyAccessApiProxy { get; set; }

        /// <summary>
        /// Set per call from the id-token exchange and sent with every presentations API request in
        /// that call.
        /// </summary>
        private string PresentationsApiAccessToken { get; set; }
        private StorageInformation StorageInformation { get; set; }

        private VPSProxy VPSProxy { get; set; }
    }
}
