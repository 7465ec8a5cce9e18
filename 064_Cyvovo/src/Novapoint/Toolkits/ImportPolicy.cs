/*
 * Defines the base for import policies: each concrete policy works out which files a run reads and
 * which tasks it updates, then decides whether reading, task updating and object deletion may go
 * ahead. In the shown subclasses the checks and delete methods read lists that
 * UpdateFileAndTaskStatus fills on OpenFileToolOptions, so callers run that method first. The four
 * public fields hold strategy objects; subclasses set them in their constructors, and
 * SetTaskUpdatePolicy sets TaskUpdatePolicy.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits
{
    public abstract class ImportPolicy
    {
        public IDeleteObjectsPolicy ObjectDeletePolicy;
        public IUpdateTaskPolicy TaskUpdatePolicy;
        public ITaskCleanupStrategy TaskCleanupStrategy;
        public IFilesImportedPolicy FilesAlreadyImportedPolicy;

        public abstract void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions);

        public abstract bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions);

        public abstract bool CanProceedReadingFiles(OpenFileToolOptions fileOptions);

        public abstract bool CanProceedUpdateTask(OpenFileToolOptions fileOptions);

        /// <summary>
        /// Default reports no deleted tasks to update; the folder policy that fills
        /// TasksToBeDeleted overrides it.
        /// </summary>
        public virtual bool AnyDeletedTasksToUpdate(OpenFileToolOptions fileOptions)
        {
            return false;
        }

        /// <summary>
        /// Bottom-up updating is chosen only when the definition is a composite whose sub task
        /// types include one tagged as an import process task; every other case, a null definition
        /// included, ends with top-down.
        /// </summary>
        public virtual void SetTaskUpdatePolicy(QuadriTaskDefinition currentTaskDefinition)
        {
            if (currentTaskDefinition == null)
            {
                TaskUpdatePolicy = new UpdateTasksTopDown();
            }

            var compositeTaskDefinition = currentTaskDefinition as QuadriCompositeTaskDefinition;
            if (compositeTaskDefinition!=null)
            {
                var algorithmTasks =
                    compositeTaskDefinition.SubTaskTypes.OfType<QuadriTaskDefinition>().Any(def =>
                        def.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag);
                if (algorithmTasks)
                {
                    TaskUpdatePolicy = new UpdateTasksBottomUp();
                    return;
                }
            }
            TaskUpdatePolicy = new UpdateTasksTopDown();
        }

        /// <summary>
        /// Cleanup runs only when the adapter collects task structure; otherwise the call does
        /// nothing, and the same holds for RemoveObsoleteSingleTasks below.
        /// </summary>
        public virtual void CleanUpObsoleteTaskStructure(PrePostCopyProperties copyProperties)
        {
            if (copyProperties.FileOptions.Adapter.DoCollectTaskStructure())
                TaskCreatorHelper.CleanUpObsoleteTaskStructure(copyProperties);
        }

        public virtual void RemoveObsoleteSingleTasks(PrePostCopyProperties copyProperties)
        {
            if (copyProperties.FileOptions.Adapter.DoCollectTaskStructure())
                TaskCreatorHelper.RemoveObsoleteSingleTasks(copyProperties);
        }

        public abstract bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions);

        public abstract bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds);

        public abstract bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds);
    }
}
