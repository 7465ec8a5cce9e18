/*
 * Wraps an Easy Access presentation publisher so that project lookups and publishing run only when
 * the user is signed in, and return null otherwise. Easy Access projects come from a VPSProxy
 * built from the current session's id token. Presentation tasks are read from the active model's
 * task index, keeping only definitions that are tagged for 3D presentation and not deleted.
 * Publish calls pass unchanged to a publisher instance owned by the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Easyaccess_DAL.PresentationObject;
using Cyvovo.Core.Application;
using CyvovoWebServices.VPS;
using CyvovoWebServices.VPS.Models.EasyAccess;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{

    public class EasyAccessPresentationPublisherControllerProxy : IEasyAccessPresentationPublisher
    {
        //Task Tag used in Novapoint for Easy Accesss 3D Presentation.
        private const string TASK_TYPE_TAG_3_D_PRESENTATION = "3D_PRESENTATION";

        /// <summary>
        /// Created once per proxy instance; it receives every publish call that gets past the
        /// sign-in check.
        /// </summary>
        private readonly IEasyAccessPresentationPublisher m_RealEasyAccessPresentationPublisher = new EasyAccessPresentationPublisher();

        /// <summary>
        /// Get the Easy Access Projects.
        /// </summary>
        /// <returns>List of EasyAccessProject</returns>
        public List<EasyAccessProject> GetEasyAccessProjects()
        {
            // When signed out the result is null rather than an empty list, so callers must handle
            // null.
            if(!ApplicationBase.AccessManager.IsSignedIn)
                return null;
            // Reading Result blocks the calling thread until the web request completes, and any
            // failure surfaces wrapped in an AggregateException.
            return new VPSProxy(string.Empty, ApplicationBase.AccessManager.CurrentSession.Id_token).GetEasyAccessProjects("2050", null).Result;
        }


        /// <summary>
        /// Get the Easy Access Projects, asynchronously.
        /// </summary>
        /// <returns>List of EasyAccessProject</returns>
        public Task<List<EasyAccessProject>> GetEasyAccessProjectsAsync()
        {
            // Returns null instead of a Task when signed out, so callers must check for null
            // before awaiting.
            if(!ApplicationBase.AccessManager.IsSignedIn)
                return null;
            return new VPSProxy(string.Empty, ApplicationBase.AccessManager.CurrentSession.Id_token).GetEasyAccessProjects("2050", null);
        }


        /// <summary>
        /// Get the Novapoint tasks which are "Easy Access tasks"
        /// </summary>
        /// <returns>List of NovapointPresentationTask</returns>
        public List<NovapointPresentationTask> GetNovapointPresentationTasks()
        {
            var modell = ApplicationBase.DataManager.ActiveModel as Core.QuadriModel;
            // Returns null when there is no active model, when it is not a QuadriModel, or when
            // its task tree or index is missing.
            if (modell?.TaskTree?.TaskIndex != null)
            {
                // Filters definitions to the 3D presentation tag, skips deleted ones, wraps each
                // in a NovapointPresentationTask that keeps the definition itself in Task, and
                // sorts the result by name.
                return modell.TaskTree.TaskIndex.All.OfType<Core.QuadriTaskDefinition>()
                    .Where(taskDef => taskDef.TaskTypeTag == TASK_TYPE_TAG_3_D_PRESENTATION && !taskDef.IsDeleted)
                    .Select(t => new NovapointPresentationTask() {Name = t.Name, TaskTypeID = t.TaskTypeID, Guid = t.GUID, Task = t}).OrderBy(t=>t.Name).ToList();
            }
            return null;
        }

        /// <summary>
        /// Looks up a single task by id in the given model. It returns null if the id is not found,
        /// the tag differs or the task is deleted, which matches the filter used for the list.
        /// </summary>
        public NovapointPresentationTask GetNovapointPresentationTask(Core.QuadriModel modell, Guid taskId)
        {
            if (modell?.TaskTree?.TaskIndex != null)
            {
                Core.QuadriTaskDefinition taskDef = modell.TaskTree.TaskIndex.FindTaskDefinition(taskId);

                if (taskDef != null && taskDef.TaskTypeTag == TASK_TYPE_TAG_3_D_PRESENTATION && !taskDef.IsDeleted)
                {
                    var t = taskDef;

                    return new NovapointPresentationTask() { Name = t.Name, TaskTypeID = t.TaskTypeID, Guid = t.GUID, Task = t };

                }
            }
            return null;
        }


        /// <summary>
        /// Get the Novapoint tasks which that are "Easy Access tasks" asynchronously.
        /// </summary>
        /// <returns>List of NovapointPresentationTask</returns>
        public Task<List<NovapointPresentationTask>> GetNovapointPresentationTasksAsync()
        {
            // Runs the synchronous query on a background task, so the active model is read when
            // that task runs, not when this method is called.
            return Task.Factory.StartNew(() => { return GetNovapointPresentationTasks(); });
        }

        /// <summary>
        /// Real publish method on IEasyAccessPresentationPublisher
        /// </summary>
        /// <param name="publisherOption"></param>
        /// <param name="novapointPresentationTask"></param>
        /// <param name="easyAccessProject"></param>
        /// <returns></returns>
        public EasyAccessPublishingResult Publish(PublisherOptions publisherOption, NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject)
        {
            if(!ApplicationBase.AccessManager.IsSignedIn)
                return null;
            return m_RealEasyAccessPresentationPublisher.Publish(publisherOption, novapointPresentationTask, easyAccessProject);
        }


        /// <summary>
        /// Real publish method on IEasyAccessPresentationPublisher
        /// </summary>
        /// <param name="publisherOption"></param>
        /// <param name="novapointPresentationTask"></param>
        /// <param name="easyAccessProject"></param>
        /// <param name="cancellationToken"></param>
        /// <param name="progress"></param>
        /// <returns></returns>
        public async Task<EasyAccessPublishingResult> PublishAsync(PublisherOptions publisherOption, NovapointPresentationTask novapointPresentationTask, EasyAccessProject easyAccessProject, Progress<EasyAccessPublishingProgress> progress, CancellationToken cancellationToken)
        {
            if(!ApplicationBase.AccessManager.IsSignedIn)
                return null;
            // Sign-in is checked only once before publishing starts. Progress reports and
            // cancellation go straight to the wrapped publisher.
            return await m_RealEasyAccessPresentationPublisher.PublishAsync(publisherOption, novapointPresentationTask, easyAccessProject, progress, cancellationToken);
        }
    }
}
