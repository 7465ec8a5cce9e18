using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Tools;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// The file tasks an import makes (one import task, or composite task, a file read) and what the
    /// import does with the features and net elements of the destination model: which files were read
    /// before, what a re-run deletes, and what the doublet check keeps, removes, terminates and merges.
    /// </summary>
    public static partial class ImportFileTaskAndFeatureToolkit
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The features of the set in set order; empty for no set.</summary>
        public static List<QuadriFeatureItem> FeatureSetToList(QuadriFeatureSet featureSet)
        {
            var features = new List<QuadriFeatureItem>();
            for (int i = 0; featureSet != null && i < featureSet.Count; i++)
            {
                features.Add(featureSet.GetItem(i));
            }
            return features;
        }

        #region File tasks

        /// <summary>
        /// A new import task named after the file, in the task root of the model, with an execution
        /// for the read, made now.
        /// </summary>
        public static QuadriTaskDefinition CreateEmptyTaskForFile(QuadriModel model, string file)
        {
            QuadriTaskDefinition task = model.TaskRoot.CreateTaskDefinition(new ImportProcessTaskSerializer().Definition, Path.GetFileName(file));
            task.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Time = DateTime.Now;
            return task;
        }

        /// <summary>
        /// A new composite import task named after the file, in the task root of the model; the reader
        /// puts the tasks it makes for the file under it.
        /// </summary>
        public static QuadriCompositeTaskDefinition CreateEmptyCompositeTaskForFile(QuadriModel model, string file)
        {
            QuadriCompositeTaskDefinition task = model.TaskRoot.CreateCompositeTaskDefinition(new ImportProcessTaskSerializer().Definition, Path.GetFileName(file));
            task.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Time = DateTime.Now;
            return task;
        }

        /// <summary>
        /// A single file read into the files model made one import task for the file; it is deleted, so
        /// that the copy into the destination does not add a second task for the file. Returns the id of
        /// the deleted task, or -1 when none was deleted (several files, or a multi-file import).
        /// </summary>
        public static int CheckRemoveFileTask(QuadriModel filesModel, Collection<string> filenames, bool isMultiImportFromOrigin)
        {
            if (filesModel == null || filenames == null || filenames.Count != 1 || isMultiImportFromOrigin)
            {
                return -1;
            }

            string name = Path.GetFileName(filenames[0]);
            QuadriTaskDefinition fileTask = GetImportTasks(filesModel.TaskRoot)
                .FirstOrDefault(task => task.ParentFolder == filesModel.TaskRoot && task.Name == name && task.CanBeDeleted());
            if (fileTask == null)
            {
                return -1;
            }

            int id = fileTask.TaskTypeID;
            fileTask.Delete();
            return id;
        }

        /// <summary>
        /// On a re-run the file tasks read again are merged into the tasks of the same name that the
        /// earlier run made, instead of being added beside them.
        /// </summary>
        public static void UpdateCopyArgsForReImport(QuadriModel filesModel, QuadriModelCopyArgs copyArgs)
        {
            if (filesModel != null && GetImportTasks(filesModel.TaskRoot).Any())
            {
                copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.UpdateMerge;
                copyArgs.MatchByName = true;
            }
        }

        /// <summary>Whether any of the tasks is a task that is not an import task.</summary>
        public static bool HasTasksOtherThanImport(List<QuadriTaskType> tasks)
        {
            return tasks.OfType<QuadriTaskDefinition>().Any(task => task.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag);
        }

        /// <summary>Whether the model has a read-only import task or a read-only feature.</summary>
        public static bool AnyReadOnly(QuadriModel model)
        {
            if (model == null)
            {
                return false;
            }

            return GetImportTasks(model.TaskRoot).Any(task => task.ReadOnly)
                || (model.Project != null && FeatureSetToList(model.Project.GetCompleteFeatureSet()).Any(feature => feature.ReadOnly));
        }

        #endregion

        #region Files read before

        /// <summary>The files whose name an import task of the model lists already.</summary>
        public static List<string> GetPreviouslyReadFiles(IEnumerable<string> files, QuadriModel destinationModel)
        {
            HashSet<string> readNames = GetReadFileNames(destinationModel);
            return files.Where(file => readNames.Contains(Path.GetFileName(file))).ToList();
        }

        /// <summary>The files whose name no import task of the model lists.</summary>
        public static Collection<string> GetFilesNotImportedBefore(IEnumerable<string> files, QuadriModel destinationModel)
        {
            HashSet<string> readNames = GetReadFileNames(destinationModel);
            return new Collection<string>(files.Where(file => !readNames.Contains(Path.GetFileName(file))).ToList());
        }

        /// <summary>The file as it is on disk now: name, folder, size and time of last change.</summary>
        public static FileCompareProperties GetFilePropertiesFromFile(string file)
        {
            var info = new FileInfo(file);
            return new FileCompareProperties
            {
                FileName = info.Name,
                FilePath = info.DirectoryName,
                FileSize = info.Exists ? info.Length.ToString(CultureInfo.CurrentCulture) : string.Empty,
                FileLastModified = info.Exists ? info.LastWriteTime.ToString(CultureInfo.CurrentCulture) : string.Empty
            };
        }

        /// <summary>The files as they are on disk now.</summary>
        public static List<FileCompareProperties> GetFilePropertyListFromFile(List<string> files)
        {
            return files.Select(GetFilePropertiesFromFile).ToList();
        }

        /// <summary>
        /// The file as the latest import task under the folder that read a file of that name records it:
        /// the name and folder it was read from and the time of the read. Null when no task read it.
        /// </summary>
        public static FileCompareProperties GetFilePropertiesFromTask(ITaskFolder taskFolder, string file)
        {
            string name = Path.GetFileName(file);
            var serializer = new ImportProcessTaskSerializer();
            FileCompareProperties found = null;
            DateTime foundTime = DateTime.MinValue;
            foreach (QuadriTaskDefinition task in GetImportTasks(taskFolder))
            {
                if (task.LastExecution == null)
                {
                    continue;
                }

                serializer.Initialize(task.LastExecution);
                string readFile = SplitFileNames(serializer.FileNames).FirstOrDefault(path => Path.GetFileName(path) == name);
                if (readFile != null && (found == null || task.LastModified > foundTime))
                {
                    foundTime = task.LastModified;
                    found = new FileCompareProperties
                    {
                        FileName = name,
                        FilePath = Path.GetDirectoryName(readFile),
                        FileSize = string.Empty,
                        FileLastModified = task.LastModified.ToString(CultureInfo.CurrentCulture)
                    };
                }
            }

            return found;
        }

        /// <summary>The files as the import tasks of the model record them, for those a task read.</summary>
        public static List<FileCompareProperties> GetFilePropertyListFromTask(List<string> files, QuadriModel destinationModel)
        {
            return files.Select(file => GetFilePropertiesFromTask(destinationModel.TaskRoot, file)).Where(properties => properties != null).ToList();
        }

        #endregion

        #region Previous import

        /// <summary>
        /// The ids of the tasks whose result holds any of the features or net elements the previous
        /// import gave, so that a re-run updates the same tasks.
        /// </summary>
        public static ICollection<int> GetTaskIdsFromPreviousImport(QuadriFeatureQuery previousFeatureQuery, QuadriNetElementQuery previousNetElementQuery)
        {
            var taskIds = new HashSet<int>();
            var features = RunQuery(previousFeatureQuery) as QuadriFeatureSet;
            var netElements = RunQuery(previousNetElementQuery) as QuadriNetElementSet;
            QuadriModel model = (features?.Model ?? netElements?.Model) as QuadriModel;
            if (model == null)
            {
                return taskIds;
            }

            List<QuadriFeatureItem> featureList = FeatureSetToList(features);
            var netElementList = new List<QuadriNetElementItem>();
            for (int i = 0; netElements != null && i < netElements.Count; i++)
            {
                netElementList.Add(netElements.GetItem(i));
            }

            foreach (QuadriTaskDefinition task in model.TaskRoot.TaskIndex.All.OfType<QuadriTaskDefinition>())
            {
                QuadriTaskExecution execution = task.LastExecution;
                if (execution == null)
                {
                    continue;
                }

                if ((execution.ResultQuery != null && featureList.Any(feature => feature.IsInsideQuery(execution.ResultQuery)))
                    || (execution.NetElementResultQuery != null && netElementList.Any(netElement => netElement.IsInsideQuery(execution.NetElementResultQuery))))
                {
                    taskIds.Add(task.TaskTypeID);
                }
            }

            return taskIds;
        }

        /// <summary>Whether none of the features the previous import gave is read-only.</summary>
        public static bool CanDeletePreviousImportedFeatures(QuadriFeatureQuery previousResultQuery)
        {
            return !FeatureSetToList(RunQuery(previousResultQuery) as QuadriFeatureSet).Any(feature => feature.ReadOnly);
        }

        /// <summary>Logs each read-only feature the previous import gave: it cannot be deleted.</summary>
        public static void ReportReadOnlyFeatures(QuadriFeatureQuery previousResultQuery)
        {
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            foreach (QuadriFeatureItem feature in FeatureSetToList(RunQuery(previousResultQuery) as QuadriFeatureSet).Where(feature => feature.ReadOnly))
            {
                userLog.WarnFormat("The object {0} ({1}) from the previous import is read-only and is not deleted.", feature.Name, feature.FeatureId);
            }
        }

        /// <summary>
        /// Deletes the features the previous import gave, but the read-only ones; true when any was
        /// deleted.
        /// </summary>
        public static bool DeletePreviousImportedFeatures(QuadriFeatureQuery previousResultQuery)
        {
            var features = RunQuery(previousResultQuery) as QuadriFeatureSet;
            List<int> ids = FeatureSetToList(features).Where(feature => !feature.ReadOnly).Select(feature => feature.FeatureId).ToList();
            if (ids.Count == 0)
            {
                return false;
            }

            RemoveFeatures(ids, features.Model as QuadriModel);
            return true;
        }

        /// <summary>Whether none of the net elements the previous import gave is read-only.</summary>
        public static bool CanDeletePreviousNetElements(QuadriNetElementQuery previousNetElementQuery)
        {
            var netElements = RunQuery(previousNetElementQuery) as QuadriNetElementSet;
            for (int i = 0; netElements != null && i < netElements.Count; i++)
            {
                if (netElements.GetItem(i).IsReadOnly)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Deletes the net elements the previous import gave.</summary>
        public static void DeletePreviousImportedNetElements(QuadriNetElementQuery previousNetElementQuery)
        {
            var netElements = RunQuery(previousNetElementQuery) as QuadriNetElementSet;
            if (netElements != null && netElements.Count > 0)
            {
                netElements.DeleteNetElements();
            }
        }

        /// <summary>Whether the query selects any feature of the model.</summary>
        public static bool HasAnyFeatureInstancesFromTypeQuery(QuadriFeatureQuery query, QuadriModel model)
        {
            if (query == null || model == null)
            {
                return false;
            }

            var features = model.RunQueryInMemory(query) as QuadriFeatureSet;
            return features != null && features.Count > 0;
        }

        /// <summary>The feature ids by type without the removed ids, e.g. {5: [1, 2, 3]} less [2] gives {5: [1, 3]}.</summary>
        public static Dictionary<int, List<int>> RemoveIdsFromValueLists(ref Dictionary<int, List<int>> idsByType, List<int> removedIds)
        {
            if (removedIds != null && removedIds.Count > 0)
            {
                foreach (List<int> ids in idsByType.Values)
                {
                    ids.RemoveAll(removedIds.Contains);
                }
            }

            return idsByType;
        }

        #endregion

        #region Destination model

        /// <summary>
        /// The features of the destination model whose bounding box overlaps, in plan, the bounding box
        /// of the features to import: the ones a doublet check compares with.
        /// </summary>
        public static QuadriFeatureSet GetDestFeaturesWithinSourceBoundingBox(QuadriFeatureSet importFeatures, QuadriModel destinationModel)
        {
            BoundingBox3D importBox = importFeatures?.BoundingBox;
            var ids = new List<int>();
            if (importBox != null && importBox.IsValid)
            {
                foreach (QuadriFeatureItem feature in FeatureSetToList(destinationModel.Project.GetCompleteFeatureSet()))
                {
                    BoundingBox3D box = feature.BoundingBox;
                    if (box != null && box.IsValid
                        && box.MinPoint.X <= importBox.MaxPoint.X && box.MaxPoint.X >= importBox.MinPoint.X
                        && box.MinPoint.Y <= importBox.MaxPoint.Y && box.MaxPoint.Y >= importBox.MinPoint.Y)
                    {
                        ids.Add(feature.FeatureId);
                    }
                }
            }

            var query = new QuadriFeatureQuery(destinationModel.ModelId);
            query.SetFeatureInstances(ids);
            query.SelectAll = false;
            return (QuadriFeatureSet)destinationModel.RunQueryInMemory(query);
        }

        /// <summary>Deletes the features of the model with the given ids.</summary>
        public static void RemoveFeatures(List<int> featureIds, QuadriModel model)
        {
            if (model == null || featureIds == null || featureIds.Count == 0)
            {
                return;
            }

            QuadriFeatureSet features = model.Project.GetCompleteFeatureSet();
            model.BeginUpdate();
            try
            {
                foreach (int id in featureIds.Distinct())
                {
                    if (!features.DeleteFeatureById(id))
                    {
                        m_Log.WarnFormat("Feature {0} was not deleted.", id);
                    }
                }
            }
            finally
            {
                model.EndUpdate();
            }
        }

        /// <summary>Ends the life of the features of the model with the given ids today; they stay in the model.</summary>
        public static void TerminateFeatures(QuadriModel model, List<int> featureIds)
        {
            if (model == null || featureIds == null || featureIds.Count == 0)
            {
                return;
            }

            model.BeginUpdate();
            try
            {
                foreach (int id in featureIds.Distinct())
                {
                    QuadriFeatureItem feature = model.Project.GetFeatureItemFromId(id);
                    if (feature != null && !feature.ReadOnly && feature.VersionEndDate == null)
                    {
                        feature.VersionEndDate = DateTime.Today;
                    }
                }
            }
            finally
            {
                model.EndUpdate();
            }
        }

        /// <summary>Marks the features of the model with the given ids as changed, so that they show and are saved as changed.</summary>
        public static void MarkFeaturesAsDirty(List<int> featureIds, QuadriModel model)
        {
            foreach (int id in featureIds.Distinct())
            {
                QuadriFeatureItem feature = model.Project.GetFeatureItemFromId(id);
                if (feature != null)
                {
                    feature.Attributes.NativeData.Feature.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// The existing feature takes the values of the given attributes and spatial attributes (by
        /// attribute type id) from the imported one; an attribute the imported feature lacks is removed.
        /// </summary>
        public static void CopyAttributes(QuadriFeatureItem fromFeature, QuadriFeatureItem toFeature, List<int> attributeIds, List<int> spatialAttributeIds)
        {
            nvdb.AttributeSetData from = fromFeature.Attributes.NativeData;
            nvdb.AttributeSetData to = toFeature.Attributes.NativeData;
            foreach (int id in attributeIds.Concat(spatialAttributeIds ?? new List<int>()).Distinct())
            {
                object value;
                if (from.Values.TryGetValue(id, out value))
                {
                    to.Values[id] = value;
                }
                else
                {
                    to.Values.Remove(id);
                }
            }

            if (to.Feature != null)
            {
                to.Feature.IsDirty = true;
            }
        }

        #endregion

        /// <summary>The import tasks under the folder, at any depth.</summary>
        internal static IEnumerable<QuadriTaskDefinition> GetImportTasks(ITaskFolder taskFolder)
        {
            var tasks = new List<QuadriTaskDefinition>();
            if (taskFolder == null)
            {
                return tasks;
            }

            foreach (ITaskType taskType in taskFolder.SubTaskTypes)
            {
                var task = taskType as QuadriTaskDefinition;
                if (task != null && task.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag)
                {
                    tasks.Add(task);
                }

                var subFolder = taskType as ITaskFolder;
                if (subFolder != null)
                {
                    tasks.AddRange(GetImportTasks(subFolder));
                }
            }

            return tasks;
        }

        /// <summary>The names (without folder) of the files the import tasks of the model read.</summary>
        private static HashSet<string> GetReadFileNames(QuadriModel model)
        {
            var names = new HashSet<string>();
            if (model == null)
            {
                return names;
            }

            var serializer = new ImportProcessTaskSerializer();
            foreach (QuadriTaskDefinition task in GetImportTasks(model.TaskRoot).Where(task => task.LastExecution != null))
            {
                serializer.Initialize(task.LastExecution);
                foreach (string file in SplitFileNames(serializer.FileNames))
                {
                    names.Add(Path.GetFileName(file));
                }
            }

            return names;
        }

        private static IEnumerable<string> SplitFileNames(string fileNames)
        {
            return (fileNames ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        internal static Cyvovo.Core.Model.IObjectSet RunQuery(Cyvovo.Core.Model.IQuery query)
        {
            return query == null ? null : QuadriModel.ConfigurationParams.DataManager.RunQueryInMemory(query);
        }
    }
}
