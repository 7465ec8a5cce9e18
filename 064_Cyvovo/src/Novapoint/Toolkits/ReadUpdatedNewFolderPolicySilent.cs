/*
 * Limits a task rerun over a folder to files changed since the last import plus files in the
 * folder not yet imported, and does not look for files that went missing. UpdateFileAndTaskStatus
 * fills TasksToBeUpdated and FilesReadForCurrentExecution on the shared options. The checks and
 * delete methods read those lists, so it must run first. Objects are deleted only from tasks whose
 * files changed, and no task is marked for removal.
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
    public class ReadUpdatedNewFolderPolicySilent : ImportPolicy
    {
        public ReadUpdatedNewFolderPolicySilent()
        {
            // Object deletion goes through DeleteObjectsSubLevel and no task cleanup is done.
            this.ObjectDeletePolicy = new DeleteObjectsSubLevel();
            this.TaskCleanupStrategy = new NoTaskCleanup();
        }
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            var tasksToBeUpdated = new List<int>();
            // Both option lists are cleared before refilling, so ids and files from an earlier run
            // do not carry over; updated files go in before new ones.
            fileOptions.TasksToBeUpdated.Clear();
            var updatedFiles =
                ReadFileHelper.GetUpdatedFiles(currentTaskDefinition, ref tasksToBeUpdated, fileOptions);
            fileOptions.FilesReadForCurrentExecution.Clear();
            fileOptions.TasksToBeUpdated.AddRange(tasksToBeUpdated);
            foreach (var file in updatedFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);

            // Filenames[0] is taken as the folder path and listed with the adapter's supported
            // extensions, so new files come from this listing, not from the selected filenames.
            var files = ReadFileHelper.GetFilesFromFolder(fileOptions.Filenames[0], fileOptions.Adapter.SupportedExtensions);
            var anyNewFiles = ReadFileHelper.GetAnyNewFiles(files, currentTaskDefinition);
            // With name matching, new files that already have an import task in the destination
            // model are dropped.
            if(fileOptions.Adapter.DoMatchTasksByName())
                anyNewFiles = TaskCreatorHelper.GetFilesWithNoExistingImportTask(anyNewFiles, fileOptions.DestinationModel);

            foreach (var file in anyNewFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);
        }
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            // Any file to read lets the run go on; with none, the user log says there are no
            // updated or new files and false stops the run.
            if (fileOptions.FilesReadForCurrentExecution.Count > 0)
                return true;

            ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.NoUpdatedOrNewFilesToRead);
            return false;
        }
        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.FilesReadForCurrentExecution.Count>0;
        }

        /// <summary>
        /// Unlike ReadUpdatedFilesPolicy, task updating follows the files to read, so a run that
        /// found only new files still returns true.
        /// </summary>
        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            return fileOptions.FilesReadForCurrentExecution.Count > 0;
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
            // Always false, since this policy never marks tasks for removal.
            return false;
        }
    }
}
