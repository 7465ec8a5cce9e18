using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Tools;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// What a re-run of an import reads: the files of a folder, the files changed since the import task last read
    /// them, the new ones, those no longer there and the tasks they belong to; and which tasks a copy selects.
    /// </summary>
    public static class ReadFileHelper
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The files directly in the folder (or in the folder of the given file) with one of the extensions
        /// (without dot, any case), in name order.
        /// </summary>
        public static Collection<string> GetFilesFromFolder(string folder, List<string> extensions)
        {
            if (!Directory.Exists(folder) && File.Exists(folder))
            {
                folder = Path.GetDirectoryName(folder);
            }

            var files = new Collection<string>();
            if (!Directory.Exists(folder))
            {
                return files;
            }

            foreach (string file in Directory.GetFiles(folder).OrderBy(file => file, StringComparer.OrdinalIgnoreCase))
            {
                string extension = Path.GetExtension(file).TrimStart('.');
                if (extensions == null || extensions.Any(supported => string.Equals(supported.TrimStart('*', '.'), extension, StringComparison.OrdinalIgnoreCase)))
                {
                    files.Add(file);
                }
            }

            return files;
        }

        /// <summary>The files that exist; the others are handed back in <paramref name="missingFiles"/>.</summary>
        public static Collection<string> GetAvailableFiles(Collection<string> files, ref Collection<string> missingFiles)
        {
            var available = new Collection<string>();
            foreach (string file in files)
            {
                if (File.Exists(file))
                {
                    available.Add(file);
                }
                else
                {
                    missingFiles.Add(file);
                }
            }

            return available;
        }

        /// <summary>
        /// The files the import task (or its import sub tasks) read that have changed since that read; the ids
        /// of the tasks that read them are added to <paramref name="taskIds"/>.
        /// </summary>
        public static Collection<string> GetUpdatedFiles(QuadriTaskDefinition taskDefinition, ref List<int> taskIds, OpenFileToolOptions fileOptions)
        {
            var updated = new Collection<string>();
            foreach (KeyValuePair<QuadriTaskDefinition, List<string>> taskFiles in GetFilesByTask(taskDefinition))
            {
                DateTime readTime = taskFiles.Key.LastExecution.Time;
                foreach (string file in taskFiles.Value.Where(file => File.Exists(file) && File.GetLastWriteTime(file) > readTime))
                {
                    if (!updated.Contains(file, StringComparer.OrdinalIgnoreCase))
                    {
                        updated.Add(file);
                    }
                    if (!taskIds.Contains(taskFiles.Key.TaskTypeID))
                    {
                        taskIds.Add(taskFiles.Key.TaskTypeID);
                    }
                }
            }

            return updated;
        }

        /// <summary>The files that neither the import task nor its import sub tasks read before.</summary>
        public static Collection<string> GetAnyNewFiles(IEnumerable<string> files, QuadriTaskDefinition taskDefinition)
        {
            var read = new HashSet<string>(GetFilesByTask(taskDefinition).SelectMany(taskFiles => taskFiles.Value), StringComparer.OrdinalIgnoreCase);
            return new Collection<string>(files.Where(file => !read.Contains(file)).ToList());
        }

        /// <summary>The ids of the import sub tasks none of whose files is among the files there are now.</summary>
        public static List<int> GetTaskIdsForMissingFiles(IEnumerable<string> files, QuadriTaskDefinition taskDefinition)
        {
            var present = new HashSet<string>(files, StringComparer.OrdinalIgnoreCase);
            return GetFilesByTask(taskDefinition)
                .Where(taskFiles => taskFiles.Key != taskDefinition && taskFiles.Value.Count > 0 && !taskFiles.Value.Any(present.Contains))
                .Select(taskFiles => taskFiles.Key.TaskTypeID).ToList();
        }

        /// <summary>The ids of the import sub tasks that read one of the given (deleted) files.</summary>
        public static List<int> GetTaskIdsForFilesMissing(Collection<string> deletedFiles, QuadriTaskDefinition taskDefinition)
        {
            var deleted = new HashSet<string>(deletedFiles, StringComparer.OrdinalIgnoreCase);
            return GetFilesByTask(taskDefinition)
                .Where(taskFiles => taskFiles.Key != taskDefinition && taskFiles.Value.Any(deleted.Contains))
                .Select(taskFiles => taskFiles.Key.TaskTypeID).ToList();
        }

        /// <summary>
        /// Whether the import may run for the task: a read-only task is not read again, and files are not read
        /// by hand into an import task that holds files already (it is re-run instead).
        /// </summary>
        public static bool IsLegalReImport(QuadriTaskDefinition taskDefinition, OpenFileToolOptions fileOptions, ImportExecutionMode executionMode)
        {
            if (taskDefinition == null)
            {
                return true;
            }

            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (taskDefinition.ReadOnly || taskDefinition.IsBranchReadOnly)
            {
                userLog.ErrorFormat("The task {0} is read-only: its files are not imported again.", taskDefinition.Name);
                return false;
            }

            if (executionMode == ImportExecutionMode.MANUAL && GetFilesByTask(taskDefinition).Any(taskFiles => taskFiles.Value.Count > 0))
            {
                userLog.ErrorFormat("The task {0} has imported its files already: run the task again to read them.", taskDefinition.Name);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the files a re-run prepared in the reader options (without the reader's user interface) into the
        /// options' model, as the open-file tool does for a user's selection. A failed read, or one that read no
        /// file, marks the options fatal.
        /// </summary>
        public static void ReadFiles(ref OpenFileToolOptions fileOptions)
        {
            var policy = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            try
            {
                policy.EnsureBinder(fileOptions.Filenames);
                ObjectModel model = fileOptions.Model;
                var files = new Collection<string>(fileOptions.ReaderOptions.Files.Select(file => file.FullName).ToList());
                List<string> versions = fileOptions.VersionForFilenames;
                ReadOptionsBase readerOptions = fileOptions.ReaderOptions;
                bool read = policy.OpenFiles(ref files, ref versions, fileOptions.Adapter, fileOptions.Version, fileOptions.SerializedAdapterOptions,
                    ref model, ref readerOptions, false, fileOptions.IsMultiImportFromOrigin);
                fileOptions.VersionForFilenames = versions;
                if (!read || files.Count == 0)
                {
                    fileOptions.FatalError = true;
                    return;
                }

                fileOptions.AreFilesRead = true;
                fileOptions.ReaderOptions = readerOptions;
                fileOptions.Model = model;
                ImportTaskHelper.PreProcessImport(fileOptions);
            }
            catch (Exception ex) when (ex is QuadriModelException || ex is IOException)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(Properties.Resources.UnableToOpenText, ex);
                m_Log.Debug("Unable to read the files of the import", ex);
                fileOptions.FatalError = true;
            }
        }

        /// <summary>
        /// After the open-file tool read the files: whether the features may be copied straight from the read
        /// model, as a re-run decides after its read (the read model has the destination's catalogue standard
        /// and version, and the format needs no conversion rules).
        /// </summary>
        public static void PerformFormatSpecificEvaluation(OpenFileToolOptions fileOptions)
        {
            if (fileOptions.Adapter == null || fileOptions.DestinationModel == null)
            {
                return;
            }

            fileOptions.AllowCopyFromFilesModel =
                ImportTaskHelper.IsFilesAndDestinationModelEqual(fileOptions, fileOptions.DestinationModel)
                && !fileOptions.Adapter.IsConversionRequired();
        }

        /// <summary>
        /// The tasks a copy selects: every task but a composite task one of whose sub tasks is listed too (the
        /// sub task brings what it needs of it).
        /// </summary>
        public static List<int> SkipCompositeIfSubTask(Collection<QuadriTaskType> tasks)
        {
            var ids = new HashSet<int>(tasks.Select(task => task.TaskTypeID));
            return tasks
                .Where(task => !(task is QuadriCompositeTaskDefinition composite && composite.SubTaskTypes.OfType<QuadriTaskType>().Any(sub => ids.Contains(sub.TaskTypeID))))
                .Select(task => task.TaskTypeID).ToList();
        }

        /// <summary>The chosen task ids without the composite tasks under the task not all of whose sub tasks are chosen.</summary>
        public static Collection<int> SkipCompositeTaskIdIfNotAllSubTasks(QuadriTaskDefinition taskDefinition, Collection<int> taskIds)
        {
            var kept = new Collection<int>();
            foreach (int id in taskIds)
            {
                var composite = taskDefinition?.TaskIndex?.FindTaskDefinition(id) as QuadriCompositeTaskDefinition;
                if (composite == null || composite.SubTaskTypes.OfType<QuadriTaskType>().All(sub => taskIds.Contains(sub.TaskTypeID)))
                {
                    kept.Add(id);
                }
                else
                {
                    m_Log.DebugFormat("Composite task {0} skipped: not all its sub tasks are chosen.", id);
                }
            }

            return kept;
        }

        /// <summary>The import task and its import sub tasks that have run, with the files each read.</summary>
        private static List<KeyValuePair<QuadriTaskDefinition, List<string>>> GetFilesByTask(QuadriTaskDefinition taskDefinition)
        {
            var result = new List<KeyValuePair<QuadriTaskDefinition, List<string>>>();
            if (taskDefinition == null)
            {
                return result;
            }

            var tasks = new List<QuadriTaskDefinition>();
            if (taskDefinition.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag)
            {
                tasks.Add(taskDefinition);
            }
            var folder = taskDefinition as ITaskFolder;
            if (folder != null)
            {
                tasks.AddRange(ImportFileTaskAndFeatureToolkit.GetImportTasks(folder));
            }

            var serializer = new ImportProcessTaskSerializer();
            foreach (QuadriTaskDefinition task in tasks.Where(task => task.LastExecution != null))
            {
                serializer.Initialize(task.LastExecution);
                result.Add(new KeyValuePair<QuadriTaskDefinition, List<string>>(task,
                    (serializer.FileNames ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList()));
            }

            return result;
        }
    }
}
