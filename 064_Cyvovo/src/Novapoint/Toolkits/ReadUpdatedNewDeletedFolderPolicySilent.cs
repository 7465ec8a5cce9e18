/*
 * Handles task reruns over a folder that read updated and new files and also track tasks whose
 * source files are no longer in the folder. UpdateFileAndTaskStatus scans the folder once and
 * fills TasksToBeUpdated, FilesReadForCurrentExecution and TasksToBeDeleted on the shared options.
 * Every later check and delete method reads those lists, so it must run first. Object deletion
 * covers both updated and missing-file tasks. DeleteObjectsfromTasksToRemove lets callers clear
 * only the missing-file tasks.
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
    public class ReadUpdatedNewDeletedFolderPolicySilent : ImportPolicy
    {
        public ReadUpdatedNewDeletedFolderPolicySilent(OpenFileToolOptions fileOptions)
        {
            this.ObjectDeletePolicy = new DeleteObjectsSubLevel();
            // Without name matching no task cleanup is used; with it the strategy is
            // TaskCleanupAllEmpty.
            if(!fileOptions.Adapter.DoMatchTasksByName())
                this.TaskCleanupStrategy = new NoTaskCleanup();
            else
            {
                this.TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }
        }
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            var tasksToBeUpdated = new List<int>();
            fileOptions.TasksToBeUpdated.Clear();
            var updatedFiles = ReadFileHelper.GetUpdatedFiles(currentTaskDefinition, ref tasksToBeUpdated, fileOptions);
            fileOptions.TasksToBeUpdated.AddRange(tasksToBeUpdated);

            // Filenames[0] is taken as the folder path, so Filenames must hold at least one entry;
            // this one listing feeds both the new-file check and the missing-file check.
            var files = ReadFileHelper.GetFilesFromFolder(fileOptions.Filenames[0], fileOptions.Adapter.SupportedExtensions);
            var anyNewFiles = ReadFileHelper.GetAnyNewFiles(files, currentTaskDefinition);
            // With name matching, new files that already have an import task in the destination
            // model are dropped.
            if(fileOptions.Adapter.DoMatchTasksByName())
                anyNewFiles = TaskCreatorHelper.GetFilesWithNoExistingImportTask(anyNewFiles, fileOptions.DestinationModel);

            // Cleared only after both scans, then filled with updated files followed by new files.
            fileOptions.FilesReadForCurrentExecution.Clear();
            foreach (var file in updatedFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);

            foreach (var file in anyNewFiles)
                fileOptions.FilesReadForCurrentExecution.Add(file);

            // Assigned a fresh list rather than cleared, holding the tasks whose files are absent
            // from the current folder listing.
            fileOptions.TasksToBeDeleted = ReadFileHelper.GetTaskIdsForMissingFiles(files, currentTaskDefinition);
        }
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            if (fileOptions.FilesReadForCurrentExecution.Count > 0)
                return true;

            // With nothing to read the message is logged first. The run still goes on if no task
            // needs removing; otherwise those tasks are reported against the destination model and
            // false is returned. Example: 0 files and 2 missing-file tasks gives a report and
            // false, while 0 files and 0 tasks gives true.
            ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Info(Resources.NoUpdatedOrNewFilesToRead);
            if (fileOptions?.TasksToBeDeleted.Count == 0)
                return true;

            TaskCreatorHelper.ReportTasksToBeRemoved(fileOptions.TasksToBeDeleted, fileOptions.DestinationModel);
            return false;
        }
        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.FilesReadForCurrentExecution.Count>0;
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            // Unlike the policies that only read files, missing-file tasks alone allow task
            // updating; for example 0 files to read and 1 task to delete returns true.
            return fileOptions.FilesReadForCurrentExecution.Count > 0 || fileOptions.TasksToBeDeleted.Count > 0;
        }

        public override bool AnyDeletedTasksToUpdate(OpenFileToolOptions fileOptions)
        {
            // True whenever the folder scan found tasks whose files are missing.
            return fileOptions.TasksToBeDeleted.Count > 0;
        }

        /// <summary>
        /// Checks read-only features on updated tasks and then on missing-file tasks, then net
        /// elements in the same order, and returns false at the first hit.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated))
                return false;
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted))
                return false;
            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated))
                return false;
            return !ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted);
        }

        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            // The |= form still makes each delete call, so objects of both updated and
            // missing-file tasks are deleted and their ids collected into the same lists.
            var isFeatureModified = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedFeatureIds);
            isFeatureModified |= ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var isNetElementModified = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedNetElementIds);
            isNetElementModified |= ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);
            return isFeatureModified || isNetElementModified;
        }


        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions,
            ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            // Only missing-file tasks are cleared here, leaving the updated tasks untouched.
            var isFeatureModified = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var isNetElementModified = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);
            return isFeatureModified || isNetElementModified;
        }
    }
}
