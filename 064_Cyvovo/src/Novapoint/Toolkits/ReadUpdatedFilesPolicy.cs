/*
 * Limits a task rerun to files changed since the last import plus files not yet imported, and
 * deletes objects only from the tasks whose files changed. UpdateFileAndTaskStatus fills
 * TasksToBeUpdated and FilesReadForCurrentExecution on the shared options. The proceed checks and
 * delete methods read those two lists, so it must run first. This policy never marks tasks for
 * removal.
 */
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    public class ReadUpdatedFilesPolicy : ImportPolicy
    {
        public ReadUpdatedFilesPolicy()
        {
            // Object deletion goes through DeleteObjectsSubLevel and task cleanup is disabled;
            // TaskUpdatePolicy is left for SetTaskUpdatePolicy.
            this.ObjectDeletePolicy = new DeleteObjectsSubLevel();
            this.TaskCleanupStrategy = new NoTaskCleanup();
        }
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            // GetUpdatedFiles writes the ids of tasks whose files changed into this local list,
            // which is then copied into the cleared option list so ids from an earlier run do not
            // linger.
            var tasksToBeUpdated = new List<int>();
            fileOptions.TasksToBeUpdated.Clear();
            var updatedFiles =
                ReadFileHelper.GetUpdatedFiles(currentTaskDefinition, ref tasksToBeUpdated, fileOptions);
            fileOptions.TasksToBeUpdated.AddRange(tasksToBeUpdated);
            fileOptions.FilesReadForCurrentExecution.Clear();
            foreach(var file in updatedFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);

            // New files come from the selected filenames; when tasks are matched by name, files
            // that already have an import task in the destination model are dropped from the new
            // set.
            var anyNewFiles = ReadFileHelper.GetAnyNewFiles(fileOptions.Filenames, currentTaskDefinition);
            if(fileOptions.Adapter.DoMatchTasksByName())
                anyNewFiles = TaskCreatorHelper.GetFilesWithNoExistingImportTask(anyNewFiles, fileOptions.DestinationModel);

            foreach (var file in anyNewFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);
        }

        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            // Any file to read lets the run go on; with none, the user log says there are no
            // updated files and false stops the run.
            if (fileOptions.FilesReadForCurrentExecution.Count > 0)
                return true;

            ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.NoUpdatedFilesToRead);
            return false;
        }

        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.FilesReadForCurrentExecution.Count > 0;
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            // Only tasks of changed files count here, so a run that found only new files returns
            // false.
            return fileOptions.TasksToBeUpdated.Count > 0;
        }

        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition,
            OpenFileToolOptions fileOptions)
        {
            // Refuses deletion if any updated task holds read-only features or net elements;
            // features are checked first.
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated))
                return false;
            return !ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated);
        }

        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            // Both delete calls run before the results are combined, so net elements are deleted
            // even when features changed.
            var isFeatureModified = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedFeatureIds);
            var isNetElementModified = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedNetElementIds);
            return isFeatureModified || isNetElementModified;
        }

        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            // Always false, since this policy has no tasks to remove.
            return false;
        }
    }
}
