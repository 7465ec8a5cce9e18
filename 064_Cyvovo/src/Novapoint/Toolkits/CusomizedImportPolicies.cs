/*
 * Import policies that decide which files an import run reads, which tasks it updates or removes,
 * and how objects are deleted before re-reading. Each constructor chooses an object deletion
 * strategy and a task cleanup strategy, and most also choose an already-imported check. The
 * methods share state through the ref OpenFileToolOptions: UpdateFileAndTaskStatus fills its lists
 * (Filenames, FilesToBeReLocated, FilesReadForCurrentExecution, TasksToBeUpdated,
 * TasksToBeDeleted). The evaluate step, the CanProceed and CanDelete checks and the delete methods
 * then read those lists. The update step therefore has to run before the others for them to see
 * current data.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Re-imports every listed file that GetAvailableFiles reports as readable and deletes objects
    /// for the current task type at top level. Files it reports back as relocated are logged as
    /// missing and dropped from the run.
    /// </summary>
    public class ReadAllFilesPolicy : ImportPolicy
    {
        public ReadAllFilesPolicy(OpenFileToolOptions fileOptions)
        {
            // Top-level deletion strategy; ReadUpdatedDeletedFilesPolicy uses the sub-level one
            // instead.
            ObjectDeletePolicy = new DeleteObjectsTopLevel();

            // Empty tasks are cleaned up only when the adapter matches tasks by name; otherwise
            // NoTaskCleanup leaves every task as it is.
            if (!fileOptions.Adapter.DoMatchTasksByName())
            {
                TaskCleanupStrategy = new NoTaskCleanup();
            }

            else
            {
                TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }

            // Dialog variant of the already-imported check; the silent file policy uses
            // AnyImportedStopSilent instead.
            FilesAlreadyImportedPolicy = new AnyImportedStopDialog();
        }

        /// <summary>
        /// Splits Filenames into the readable files returned by GetAvailableFiles and the ones it
        /// reports through filesReAllocated, then rebuilds the option lists from that split.
        /// Example: with Filenames a, b, c, where a and c are returned and b is reported, Filenames
        /// and FilesReadForCurrentExecution end as a, c and FilesToBeReLocated as b.
        /// </summary>
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions)
        {

            var filesReAllocated = new Collection<string>();

            // GetAvailableFiles fills filesReAllocated through the ref argument, so the local
            // collection must be created before the call.
            Collection<string> filesToRead = ReadFileHelper.GetAvailableFiles(
                fileOptions.Filenames, ref filesReAllocated);

            // Cleared before refilling so entries from an earlier run are not kept and logged
            // again by EvaluateAndReportFileAndTaskStatus.
            fileOptions.FilesToBeReLocated.Clear();
            if (filesReAllocated.Any())
            {
                foreach (string file in filesReAllocated)
                {
                    fileOptions.FilesToBeReLocated.Add(file);
                }
            }

            // Filenames is emptied and rebuilt from filesToRead. If nothing is readable it stays
            // empty, which makes both CanProceed checks return false.
            fileOptions.Filenames.Clear();

            fileOptions.FilesReadForCurrentExecution.Clear();

            if (filesToRead.Any())
            {
                foreach (string filename in filesToRead)
                {
                    fileOptions.Filenames.Add(filename);
                    fileOptions.FilesReadForCurrentExecution.Add(filename);
                }
            }

            // Task ids for missing files are computed only when the task has a previous execution
            // with a result query; otherwise TasksToBeDeleted keeps the value it already had.
            if (currentTask?.LastExecution?.ResultQuery != null)
            {
                // Uses the filtered Filenames, not the list the caller passed in.
                fileOptions.TasksToBeDeleted = ReadFileHelper.GetTaskIdsForMissingFiles(fileOptions.Filenames, currentTask);
            }
        }

        /// <summary>
        /// Logs each relocated file as missing and decides whether the import may continue. The
        /// result is false when nothing is readable and true when there are no tasks to delete.
        /// Otherwise those tasks are reported and the result is the inverse of the already-imported
        /// check.
        /// </summary>
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions)
        {
            // No readable file but at least one missing one: each missing file is logged and the
            // run stops here, before the already-imported check runs.
            if (!fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.FileMissingNotRead, fromFile);
                }

                return false;
            }

            // Some files are readable, so the missing ones are logged but the run goes on with the
            // rest.
            if (fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.FileMissingNotRead, fromFile);
                }
            }

            // A property can't be passed by ref, so the list goes through a local. The check may
            // replace it, so it is written back.
            var files = fileOptions.Filenames;
            bool anyFileInvalid = FilesAlreadyImportedPolicy.FilesAlreadyImported(ref files, taskDefinition);
            fileOptions.Filenames = files;

            // With no tasks to delete this returns true even if anyFileInvalid is set, although
            // the check above has already run and may have changed Filenames.
            if (fileOptions?.TasksToBeDeleted.Count == 0)
            {
                return true;
            }

            // Runs before the return, so the tasks to be removed are reported whatever the
            // already-imported check found.
            TaskCreatorHelper.ReportTasksToBeRemoved(fileOptions.TasksToBeDeleted, fileOptions.DestinationModel);

            return !anyFileInvalid;
        }

        /// <summary>
        /// Depends on UpdateFileAndTaskStatus having left at least one readable file in Filenames.
        /// </summary>
        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        /// <summary>
        /// Refuses deletion when the current task type holds a read-only feature or net element.
        /// Features are checked first, and the net element check is skipped once that fails.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            // Only the current task's type id is checked; it is wrapped in a one-element list
            // because the strategy takes a list of task ids.
            List<int> taskIds = new List<int> { currentTaskDefinition.TaskTypeID };
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes features and then net elements for the current task type. Both calls always run,
        /// and the result is true if either one reports a deletion.
        /// </summary>
        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            List<int> taskIds = new List<int> { currentTaskDefinition.TaskTypeID };

            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, taskIds, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, taskIds, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }

        /// <summary>
        /// Same as DeleteObjectsfromTasks but targets the ids in TasksToBeDeleted, which the update
        /// step sets, instead of the current task type.
        /// </summary>
        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }
    }

    /// <summary>
    /// Variant of ReadAllFilesPolicy that uses the silent already-imported check. It computes the
    /// tasks to delete in the evaluate step, after that check has filtered Filenames, and never
    /// reports them.
    /// </summary>
    public class ReadAllFilesPolicySilent : ImportPolicy
    {
        public ReadAllFilesPolicySilent(OpenFileToolOptions fileOptions)
        {
            ObjectDeletePolicy = new DeleteObjectsTopLevel();

            if (!fileOptions.Adapter.DoMatchTasksByName())
            {
                TaskCleanupStrategy = new NoTaskCleanup();
            }

            else
            {
                TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }

            FilesAlreadyImportedPolicy = new AnyImportedStopSilent();
        }

        /// <summary>
        /// Same split as in ReadAllFilesPolicy, but no task ids are computed here.
        /// FilesReadForCurrentExecution is not cleared; the evaluate step replaces it with the
        /// filtered list when any file is readable.
        /// </summary>
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions)
        {
            var filesReAllocated = new Collection<string>();

            Collection<string> filesToRead = ReadFileHelper.GetAvailableFiles(
                fileOptions.Filenames, ref filesReAllocated);

            fileOptions.FilesToBeReLocated.Clear();
            if (filesReAllocated.Any())
            {
                foreach (string file in filesReAllocated)
                {
                    fileOptions.FilesToBeReLocated.Add(file);
                }
            }

            fileOptions.Filenames.Clear();
            if (filesToRead.Any())
            {
                foreach (string filename in filesToRead)
                {
                    fileOptions.Filenames.Add(filename);
                    fileOptions.FilesReadForCurrentExecution.Add(filename);
                }
            }
        }

        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions)
        {
            // When nothing is readable, missing files are logged with ReAllocateFile rather than
            // FileMissingNotRead, and the run stops.
            if (!fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.ReAllocateFile, fromFile);
                }

                return false;
            }

            if (fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.FileMissingNotRead, fromFile);
                }
            }

            // Also stops when no file was listed at all, so the check and the task lookup below
            // only run on a non-empty list.
            if (!fileOptions.Filenames.Any())
                return false;

            var files = fileOptions.Filenames;
            bool anyFileInvalid = FilesAlreadyImportedPolicy.FilesAlreadyImported(ref files, taskDefinition);
            fileOptions.Filenames = files;
            // FilesReadForCurrentExecution becomes the same list instance as Filenames, so a later
            // change to one shows in the other.
            fileOptions.FilesReadForCurrentExecution = files;

            // The lookup uses the Filenames left after the already-imported check.
            if (taskDefinition?.LastExecution?.ResultQuery != null)
            {
                fileOptions.TasksToBeDeleted = ReadFileHelper.GetTaskIdsForMissingFiles(fileOptions.Filenames, taskDefinition);
            }


            // Tasks to delete don't affect the result here.
            return !anyFileInvalid;
        }

        


        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }



        /// <summary>
        /// Same read-only checks on the current task type as in ReadAllFilesPolicy.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            List<int> taskIds = new List<int> { currentTaskDefinition.TaskTypeID };
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            return true;
        }

        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            
            List<int> taskIds = new List<int>() { currentTaskDefinition.TaskTypeID };

            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, taskIds, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, taskIds, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }

        /// <summary>
        /// Targets TasksToBeDeleted, which this policy sets in EvaluateAndReportFileAndTaskStatus.
        /// </summary>
        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }
    }

    /// <summary>
    /// Treats the first entry of Filenames as the folder passed to GetFilesFromFolder and imports
    /// the files it returns for the adapter's supported extensions.
    /// </summary>
    public class ReadAllFolderPolicySilent : ImportPolicy
    {
        public ReadAllFolderPolicySilent(OpenFileToolOptions fileOptions)
        {
            ObjectDeletePolicy = new DeleteObjectsTopLevel();

            if (!fileOptions.Adapter.DoMatchTasksByName())
            {
                TaskCleanupStrategy = new NoTaskCleanup();
            }

            else
            {
                TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }
        }

        /// <summary>
        /// Filenames needs at least one entry, because index 0 is read before any check.
        /// </summary>
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions)
        {
            var filesToRead = ReadFileHelper.GetFilesFromFolder(fileOptions.Filenames[0], fileOptions.Adapter.SupportedExtensions);

            // With no files found, Filenames keeps the folder entry and its entries are copied to
            // FilesToBeReLocated. The evaluate step then sees both lists non-empty, logs
            // FileMissingNotRead and runs the already-imported check on the folder entry.
            if (!filesToRead.Any())
            {
                foreach (var readAllFileNames in fileOptions.Filenames)
                {
                    fileOptions.FilesToBeReLocated.Add(readAllFileNames);
                }

                return;
            }

            // Replaces the folder entry with the files found. Example: folder D holding x and y
            // leaves Filenames and FilesReadForCurrentExecution as x, y.
            fileOptions.Filenames.Clear();
            fileOptions.FilesReadForCurrentExecution.Clear();

            foreach (string filename in filesToRead)
            {
                fileOptions.Filenames.Add(filename);
                fileOptions.FilesReadForCurrentExecution.Add(filename);
                // This is recomputed on every pass from the full filesToRead list, so the value
                // kept is the one from the last pass. With one file it runs once.
                fileOptions.TasksToBeDeleted = ReadFileHelper.GetTaskIdsForMissingFiles(filesToRead, currentTask);
            }
        }

        /// <summary>
        /// The already-imported check runs only when files are listed and some are also in
        /// FilesToBeReLocated. Every other case that the first branch doesn't stop returns true
        /// without checking.
        /// </summary>
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions)
        {
            if (!fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.ReAllocateFile, fromFile);
                }

                return false;
            }

            if (fileOptions.Filenames.Any() && fileOptions.FilesToBeReLocated.Any())
            {
                foreach (var fromFile in fileOptions.FilesToBeReLocated)
                {
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                                   .ErrorFormat(Properties.Resources.FileMissingNotRead, fromFile);
                }

                var files = fileOptions.Filenames;
                bool anyFileInvalid = FilesAlreadyImportedPolicy.FilesAlreadyImported(ref files, taskDefinition);
                fileOptions.Filenames = files;
                fileOptions.FilesReadForCurrentExecution = files;

                return !anyFileInvalid;
            }

            return true;
        }

        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }
        /// <summary>
        /// Same read-only checks on the current task type as in the other top-level policies.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            List<int> taskIds = new List<int> { currentTaskDefinition.TaskTypeID };
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both delete calls always run, and the result is true if either removed something.
        /// </summary>
        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            List<int> taskIds = new List<int>() { currentTaskDefinition.TaskTypeID };

            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, taskIds, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, taskIds, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }

        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }
    }

    /// <summary>
    /// Reads from a server address held in Filenames rather than from local files. Nothing is
    /// filtered, and the delete steps remove nothing.
    /// </summary>
    public class ReadFromGudbServerPolicy : ImportPolicy
    {
        public ReadFromGudbServerPolicy(OpenFileToolOptions fileOptions)
        {
            ObjectDeletePolicy = new DeleteObjectsTopLevel();

            if (!fileOptions.Adapter.DoMatchTasksByName())
            {
                TaskCleanupStrategy = new NoTaskCleanup();
            }

            else
            {
                TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }

            FilesAlreadyImportedPolicy = new AnyImportedStopDialog();
        }

        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTask, ref OpenFileToolOptions fileOptions)
        {
            // Here we just pass the ReadIntoSource Url.
        }

        /// <summary>
        /// Succeeds only when an address is present; otherwise MissingURL is logged as an error.
        /// </summary>
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition taskDefinition, ref OpenFileToolOptions fileOptions)
        {
            if (fileOptions.Filenames.Any())
            {
                return true;
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Properties.Resources.MissingURL);

            return false;
        }

        /// <summary>
        /// Both proceed checks only test that the address is still present.
        /// </summary>
        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            return fileOptions.Filenames.Any();
        }

        /// <summary>
        /// Only read-only features are checked; net elements are not checked by this policy.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            List<int> taskIds = new List<int> { currentTaskDefinition.TaskTypeID };
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, taskIds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes nothing and always returns true, leaving deletedFeatureIds and
        /// deletedNetElementIds as they were passed in.
        /// </summary>
        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            return true;
        }

        /// <summary>
        /// Also a no-op that returns true, so removed tasks keep their objects under this policy.
        /// </summary>
        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            return true;
        }
    }

    /// <summary>
    /// Incremental import: reads the updated files that GetUpdatedFiles returns and any new files.
    /// Objects are deleted at sub level for the tasks of updated and of removed files.
    /// </summary>
    public class ReadUpdatedDeletedFilesPolicy : ImportPolicy
    {
        public ReadUpdatedDeletedFilesPolicy(OpenFileToolOptions fileOptions)
        {
            ObjectDeletePolicy = new DeleteObjectsSubLevel();

            if (!fileOptions.Adapter.DoMatchTasksByName())
            {
                TaskCleanupStrategy = new NoTaskCleanup();
            }

            else
            {
                TaskCleanupStrategy = new TaskCleanupAllEmpty();
            }
        }

        /// <summary>
        /// Unlike the other policies this never rewrites Filenames. Example: GetUpdatedFiles
        /// returns u with task id 7, and n is a new file with no import task. With FilesToBeDeleted
        /// empty, TasksToBeUpdated ends as 7 and FilesReadForCurrentExecution as u, n.
        /// </summary>
        public override void UpdateFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            List<int> taskIds = new List<int>();
            // Cleared first because the ids are appended with AddRange, not assigned.
            fileOptions.TasksToBeUpdated.Clear();

            Collection<string> filesToRead = ReadFileHelper.GetUpdatedFiles(currentTaskDefinition, ref taskIds, fileOptions);
            fileOptions.TasksToBeUpdated.AddRange(taskIds);
            fileOptions.FilesReadForCurrentExecution.Clear();

            foreach (var filename in filesToRead)
            {
                fileOptions.FilesReadForCurrentExecution.Add(filename);
            }

            // New files are looked up in the full Filenames list against the current task
            // definition.
            var newFiles = ReadFileHelper.GetAnyNewFiles(fileOptions.Filenames, currentTaskDefinition);

            // When tasks are matched by name, new files that already have an import task in the
            // destination model are dropped.
            if (fileOptions.Adapter.DoMatchTasksByName())
            {
                newFiles = TaskCreatorHelper.GetFilesWithNoExistingImportTask(newFiles, fileOptions.DestinationModel);
            }

            foreach (var filename in newFiles)
            {
                fileOptions.FilesReadForCurrentExecution.Add(filename);
            }


            // TasksToBeDeleted is set only when some files are listed for deletion; otherwise it
            // keeps its earlier value.
            if (fileOptions.FilesToBeDeleted != null && fileOptions.FilesToBeDeleted.Count > 0)
            {
                fileOptions.TasksToBeDeleted = ReadFileHelper.GetTaskIdsForFilesMissing(fileOptions.FilesToBeDeleted, currentTaskDefinition);
            }
        }

        /// <summary>
        /// Any file to read means success. With none, an info message is logged. The result is then
        /// true only when no tasks are to be deleted; otherwise those tasks are reported and the
        /// result is false.
        /// </summary>
        public override bool EvaluateAndReportFileAndTaskStatus(QuadriTaskDefinition currentTaskDefinition, ref OpenFileToolOptions fileOptions)
        {
            if (fileOptions.FilesReadForCurrentExecution.Count > 0)
            {
                return true;
            }

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info(Properties.Resources.NoUpdatedFilesToRead);

            if (fileOptions?.TasksToBeDeleted.Count == 0)
            {
                return true;
            }

            TaskCreatorHelper.ReportTasksToBeRemoved(fileOptions.TasksToBeDeleted, fileOptions.DestinationModel);

            return false;
        }

        /// <summary>
        /// Reads FilesReadForCurrentExecution, not Filenames, because this policy leaves Filenames
        /// unchanged.
        /// </summary>
        public override bool CanProceedReadingFiles(OpenFileToolOptions fileOptions)
        {
            return fileOptions.FilesReadForCurrentExecution.Count > 0;
        }

        public override bool CanProceedUpdateTask(OpenFileToolOptions fileOptions)
        {
            // The task update may go ahead with no file to read, as long as tasks were updated or
            // are to be deleted.
            return fileOptions.TasksToBeUpdated.Count > 0 || fileOptions.TasksToBeDeleted.Count > 0;
        }

        /// <summary>
        /// True when the update step found tasks for deleted files.
        /// </summary>
        public override bool AnyDeletedTasksToUpdate(OpenFileToolOptions fileOptions)
        {
            return fileOptions.TasksToBeDeleted.Count > 0;
        }

        /// <summary>
        /// Refuses when either the updated or the deleted task ids hold a read-only feature or net
        /// element; the checks stop at the first hit.
        /// </summary>
        public override bool CanDeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions)
        {
            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated))
            {
                return false;
            }

            if (ObjectDeletePolicy.ContainsReadOnlyFeaturesForTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted))
            {
                return false;
            }

            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated))
            {
                return false;
            }
            if (ObjectDeletePolicy.ContainsReadOnlyNetElementsForTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted))
            {
                return false;
            }

            return true;
        }

        public override bool DeleteObjectsfromTasks(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedFeatureIds);
            // The || short-circuits: if the updated tasks already returned true, the call for
            // TasksToBeDeleted does not run and adds no ids to deletedFeatureIds.
            featuresDeleted = featuresDeleted || ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted,
                ref deletedFeatureIds);

            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeUpdated, ref deletedNetElementIds);
            // Same short-circuit for net elements: a true result for updated tasks skips the call
            // for deleted tasks.
            netElementsDeleted = netElementsDeleted || ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }

        /// <summary>
        /// Targets only TasksToBeDeleted, and both calls always run.
        /// </summary>
        public override bool DeleteObjectsfromTasksToRemove(QuadriTaskDefinition currentTaskDefinition, OpenFileToolOptions fileOptions, ref List<int> deletedFeatureIds, ref List<int> deletedNetElementIds)
        {
            var featuresDeleted = ObjectDeletePolicy.DeleteFeaturesFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedFeatureIds);
            var netElementsDeleted = ObjectDeletePolicy.DeleteNetElementsFromTasks(currentTaskDefinition, fileOptions.TasksToBeDeleted, ref deletedNetElementIds);

            return featuresDeleted || netElementsDeleted;
        }
    }
}
