/*
 * Publishes a presentation task to VDC by sending an XML parameter string to the ModelerServer
 * upload, then records the returned model URL in the Easy Access project's VDCModels list. Publish
 * and PublishAsync share CreateVDCXElement to build the parameters and UpdateVDCModelsProperty to
 * record the result. PublishAsync runs the same steps inside a started task, with progress reports
 * and cancellation checks. The VDC username and password given to the constructor are written into
 * every parameter element.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Cyvovo.Novapoint.Core;
using CyvovoWebServices.VPS.Models.EasyAccess;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    class VDCPresentationExporterAdapter : IPresentationExporterAdapter
    {
        /// <summary>
        /// Set only by the constructor and never changed afterwards.
        /// </summary>
        private string VDCPassword { get; set; }
        private string VDCUsername { get; set; }

        public VDCPresentationExporterAdapter(string vdcUsername, string vdcPassword)
        {
            VDCPassword = vdcPassword;
            VDCUsername = vdcUsername;
        }

        /// <summary>
        /// Publish the specified presentation to Easy Access.
        /// </summary>
        /// <param name="novapointPresentationTask">NovapointPresentationTask</param>
        /// <param name="easyAccessProject">EasyAccessProject</param>
        public EasyAccessPublishingResult Publish(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject)
        {
            // Each null check returns a failure result with an empty ModelUrl before any XML is
            // built or any upload is tried.
            if (novapointPresentationTask == null) return new EasyAccessPublishingResult
            {
                Succeeded = false,
                Message = "No 3D Presentation Task selected.",
                ModelUrl = string.Empty
            };

            if (easyAccessProject == null) return new EasyAccessPublishingResult
            {
                Succeeded = false,
                Message = "No Easy Access project selected.",
                ModelUrl = string.Empty
            };

            var vdcLiveParams = CreateVDCXElement(novapointPresentationTask, easyAccessProject);

            var modelUrl = string.Empty;

            // Any exception from the upload becomes a failure result; its type and message are not
            // kept.
            try
            {
                modelUrl = Novapoint.Extensions.ModelerServer.FormUpLoad.UploadDCMModel2VDC(vdcLiveParams.ToString());
            }
            catch (Exception)
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = "Uploading to VDC failed.",
                    ModelUrl = string.Empty
                };
            }
            // The URL is recorded on the in-memory project object passed in; neither this method
            // nor UpdateVDCModelsProperty saves the project.
            UpdateVDCModelsProperty(novapointPresentationTask, easyAccessProject, modelUrl);
            return new EasyAccessPublishingResult
            {
                Succeeded = false,
                Message = "Couldn't attach " + novapointPresentationTask.Name + " to the Easy Access project.",
                ModelUrl = string.Empty
            };
        }

        /// <summary>
        /// Builds a VDCLiveParams element. Its attributes carry the task name and type id, the VDC
        /// credentials, the task Guid as label, a readable description and a white background.
        /// </summary>
        private XElement CreateVDCXElement(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject)
        {
            // For a project named Roads with id 7 and a task Bridge of type 12, the description
            // reads Project: [Roads - 7], 3D Presentation: [Bridge - 12].
            var description = string.Format("Project: [{0} - {1}], 3D Presentation: [{2} - {3}]", easyAccessProject.Name, easyAccessProject.Id, novapointPresentationTask.Name, novapointPresentationTask.TaskTypeID);

            var vdcLiveParams = new XElement("VDCLiveParams",
                new XAttribute("Taskname", novapointPresentationTask.Name),
                new XAttribute("TaskTypeID", novapointPresentationTask.TaskTypeID),
                new XAttribute("Username", VDCUsername),
                new XAttribute("Password", VDCPassword),
                new XAttribute("Label", novapointPresentationTask.Guid), // Vista performs an XML validation on the label, so we can only use a-z, A-Z, 0-9 and no dashes.
                new XAttribute("Description", description),
                new XAttribute("background", "#ffffff") // The Vista3DPlayer uses this parameter to set background in the view.
                );
            return vdcLiveParams;
        }

        /// <summary>
        /// Unlike Publish, the upload runs inside a task started with Task.Factory.StartNew, which
        /// reports 10, 40 and 90 percent as it prepares, uploads and attaches.
        /// </summary>
        public Task<EasyAccessPublishingResult> PublishAsync(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject, IProgress<EasyAccessPublishingProgress> progress, CancellationToken cancellationToken)
        {
            // Null inputs still return a started task, so callers await the failure result the
            // same way as a normal run.
            if (novapointPresentationTask == null) return Task.Factory.StartNew(() =>
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = "No 3D Presentation Task selected.",
                    ModelUrl = string.Empty
                };
            });

            if (easyAccessProject == null) return Task.Factory.StartNew(() =>
            {
                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = "No Easy Access project selected.",
                    ModelUrl = string.Empty
                };
            });

            return Task.Factory.StartNew(() =>
            {
                // The token is not passed to StartNew, so cancellation is seen only at this check
                // and the one after the upload; a requested cancellation surfaces as an
                // OperationCanceledException when the task is awaited.
                cancellationToken.ThrowIfCancellationRequested();
                progress.Report(new EasyAccessPublishingProgress(10, string.Format("Preparing {0} for VDC...", novapointPresentationTask.Name)));

                var vdcLiveParams = CreateVDCXElement(novapointPresentationTask, easyAccessProject);

                progress.Report(new EasyAccessPublishingProgress(40, string.Format("Uploading to VDC...")));

                var modelUrl = string.Empty;

                try
                {
                    modelUrl = Novapoint.Extensions.ModelerServer.FormUpLoad.UploadDCMModel2VDC(vdcLiveParams.ToString());
                }
                catch (Exception)
                {
                    return new EasyAccessPublishingResult
                    {
                        Succeeded = false,
                        Message = "Uploading to VDC failed.",
                        ModelUrl = string.Empty
                    };
                }
                
                // Checked only after the upload, so a cancellation requested during the upload
                // lets the upload finish but skips updating the project.
                cancellationToken.ThrowIfCancellationRequested();
                progress.Report(new EasyAccessPublishingProgress(90, string.Format("Attaching {0} to the Easy Access project...", novapointPresentationTask.Name)));

                UpdateVDCModelsProperty(novapointPresentationTask, easyAccessProject, modelUrl);

                return new EasyAccessPublishingResult
                {
                    Succeeded = false,
                    Message = "Couldn't attach " + novapointPresentationTask.Name + " to the Easy Access project.",
                    ModelUrl = string.Empty
                };
            });

        }

        /// <summary>
        /// Finds the project's entry for this task by Guid string, then refreshes its Url and
        /// DateStamp or appends a new entry. A null VDCModels list is first replaced by an empty
        /// one, so the add branch always has a list to add to.
        /// </summary>
        private static void UpdateVDCModelsProperty(NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject, string modelUrl)
        {
            VDCModel vdcModel = null;

            // Check for existing VDC model.
            if (easyAccessProject.VDCModels != null)
            {
                // A match needs the stored Guid text to equal ToString's output exactly, since
                // string == is ordinal and case-sensitive.
                vdcModel = easyAccessProject.VDCModels.Find(m => m.Guid == novapointPresentationTask.Guid.ToString());
            }
            else
            {
                easyAccessProject.VDCModels = new List<VDCModel>();
            }

            // Update the corresponding model or add a new one.
            if (vdcModel != null)
            {
                // Name and Enabled of an existing entry are left as they were; only the URL and
                // timestamp change.
                vdcModel.Url = modelUrl;
                vdcModel.DateStamp = DateTime.Now;
            }
            else
            {
                // New entries start enabled and take their name from the task.
                easyAccessProject.VDCModels.Add(new VDCModel
                {
                    Guid = novapointPresentationTask.Guid.ToString(),
                    Name = novapointPresentationTask.Name,
                    Url = modelUrl,
                    Enabled = true,
                    DateStamp = DateTime.Now,
                });
            }
        }
    }
}
