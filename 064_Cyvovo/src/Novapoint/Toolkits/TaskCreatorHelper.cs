/*
 * Keeps import task definitions and their executions in a model's task tree in step with import
 * and re-import runs. Tool options are written into an ImportProcessTaskSerializer, either for one
 * task or for every import-tagged sub-task of a composite and then the composite itself. Result
 * feature queries and network element queries are rebuilt from added and removed ids. Sub-task
 * results are unioned back into the composite parent, which must come after the sub-tasks are
 * updated. Obsolete executions, empty tasks and stale folders are pruned, and alignment-design
 * tasks are checked against the features and network elements they actually own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Holds only static helpers plus the nested TaskUpdateProperties struct, so it carries no
    /// instance state; all shared state lives on the task definitions and their LastExecution
    /// objects.
    /// </summary>
    public class TaskCreatorHelper
    {
        /// <summary>
        /// User-facing logger for this type; the warnings and errors written below go through it,
        /// some using resource format strings and some literal formats.
        /// </summary>
        private static readonly ILog Log =
            (ILog)ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Writes settings into one task or into a composite's import sub-tasks. A definition that
        /// is not a composite, has no sub-tasks, or has no import-tagged sub-task takes the
        /// single-task path. Otherwise each import-tagged sub-task gets the same fileOptions and
        /// convertOptions, and then the parent is written with the caller's serializer.
        /// </summary>
        internal static void UpdateTaskPropertiesFromSettings(
            QuadriTaskDefinition importTaskDefinition,
            ImportProcessTaskSerializer taskSerializer,
            OpenFileToolOptions fileOptions,
            ConvertModelToolOptions convertOptions)
        {
            // The as cast gives null for any definition that is not a composite, and that null
            // routes it to the single-task branch.
            var parentDefinition = importTaskDefinition as QuadriCompositeTaskDefinition;
            if (parentDefinition == null || parentDefinition.SubTaskTypeCount == 0 ||
                !AnyImportSubTasks(parentDefinition))
            {
                UpdatePropertiesFromSettings(importTaskDefinition, taskSerializer, fileOptions,
                    convertOptions);
                return;
            }

            // One serializer is shared by all sub-tasks; UpdatePropertiesFromSettings calls
            // InitializeNormal first, which rebinds it to each sub-task in turn.
            ImportProcessTaskSerializer subTaskSerializer = new ImportProcessTaskSerializer();

            foreach (ITaskType subTaskDef in parentDefinition.SubTaskTypes)
            {
                var subTaskDefinition = subTaskDef as QuadriTaskDefinition;
                // A sub-task that is not a QuadriTaskDefinition yields a null tag through ?. and
                // is skipped together with sub-tasks of other task types.
                if (subTaskDefinition?.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag)
                {
                    continue;
                }
                UpdatePropertiesFromSettings(subTaskDefinition, subTaskSerializer, fileOptions, convertOptions);
            }

            // updating parent task properties. Replacing all properties to avoid issues
            UpdatePropertiesFromSettings(importTaskDefinition, taskSerializer, fileOptions, convertOptions);
        }

        /// <summary>
        /// InitializeNormal has to run first because it binds the serializer to the definition that
        /// every Serialize call below writes into. The method writes adapter, folder-selection, CRS
        /// and conversion-file settings. It does not write file names or versions, so those stay as
        /// the definition already holds them.
        /// </summary>
        internal static void UpdatePropertiesFromSettings(QuadriTaskDefinition taskDefinition,
            ImportProcessTaskSerializer taskSerializer,
            OpenFileToolOptions fileOptions,
            ConvertModelToolOptions convertOptions)
        {
            taskSerializer.InitializeNormal(taskDefinition);

            // Reader options are written only for file-based adapters; for any other adapter type
            // no read options are written here.
            if (fileOptions.Adapter.AdapterType == ImExType.FileBased)
            {
                ImportSerializeDeserializeToolkit.SerializeReadOptions(taskSerializer, fileOptions.ReaderOptions);
            }

            ImportSerializeDeserializeToolkit.SerializeAdapterOptions(taskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectAllFromFolder(taskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeCrsData(taskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConversionfileNames(taskSerializer,
                convertOptions.SelectedConversionFiles);
        }

        /// <summary>
        /// Writes the full option set into a serializer the caller has already prepared;
        /// InitializeNormal is not called here. The ref parameter is never reassigned, so the
        /// caller's variable still points at the same object afterwards. This variant records every
        /// selected file from fileOptions and also stores the remove-outside-AOI flag.
        /// </summary>
        internal static void CreateAndUpdateTaskSerializer(
            ref ImportProcessTaskSerializer importTaskSerializer,
            OpenFileToolOptions fileOptions,
            ConvertModelToolOptions convertOptions,
            FeatureQueryToolOptions queryOptions,
            EDSTaskToolOptions edsOptions)
        {
            // File names come from fileOptions as a whole, in contrast to the sub-task variant,
            // which records one explicit path.
            ImportSerializeDeserializeToolkit.SerializeFilenames(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeFileVersions(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeFileFormat(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeCrsData(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConversionfileNames(importTaskSerializer,
                convertOptions.SelectedConversionFiles);
            ImportSerializeDeserializeToolkit.SerializeAdapterOptions(importTaskSerializer, fileOptions);
            // The same file-based gate as in UpdatePropertiesFromSettings applies to reader
            // options.
            if (fileOptions.Adapter.AdapterType == ImExType.FileBased)
            {
                ImportSerializeDeserializeToolkit.SerializeReadOptions(importTaskSerializer,
                    fileOptions.ReaderOptions);
            }

            ImportSerializeDeserializeToolkit.SerializeEdsMap(importTaskSerializer, edsOptions);
            ImportSerializeDeserializeToolkit.SerializeSelection(importTaskSerializer, queryOptions);
            ImportSerializeDeserializeToolkit.SerializeSplitOption(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeImportFromConnection(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedProject(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedObjects(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedServiceProvider(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedRepositoryId(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedSelectionIdPathList(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectedFileInfo(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectedRootInfo(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectAllFromFolder(importTaskSerializer, fileOptions);
            // This step has no counterpart in CreateAndUpdateTaskSerializerForSubTask.
            ImportSerializeDeserializeToolkit.SerializeRemoveFeaturesOutsideAoi(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeUnitOptions(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeToolOptionsFromExtension(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeIsFeatureService(importTaskSerializer, fileOptions);
        }

        /// <summary>
        /// Same sequence as CreateAndUpdateTaskSerializer except for two differences. File names
        /// come from the single filePath together with the ImportFromConnection flag, so each
        /// sub-task records only its own file. The remove-features-outside-AOI option is not
        /// serialized.
        /// </summary>
        internal static void CreateAndUpdateTaskSerializerForSubTask(
            ref ImportProcessTaskSerializer importTaskSerializer,
            string filePath,
            OpenFileToolOptions fileOptions,
            ConvertModelToolOptions convertOptions,
            FeatureQueryToolOptions queryOptions,
            EDSTaskToolOptions edsOptions)
        {
            // Here the single path replaces the whole selection from fileOptions, which is what
            // ties this serializer to one file.
            ImportSerializeDeserializeToolkit.SerializeFilenames(importTaskSerializer, filePath,
                fileOptions.ImportFromConnection);
            ImportSerializeDeserializeToolkit.SerializeFileVersions(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeFileFormat(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeCrsData(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConversionfileNames(importTaskSerializer,
                convertOptions.SelectedConversionFiles);
            ImportSerializeDeserializeToolkit.SerializeAdapterOptions(importTaskSerializer, fileOptions);
            if (fileOptions.Adapter.AdapterType == ImExType.FileBased)
            {
                ImportSerializeDeserializeToolkit.SerializeReadOptions(importTaskSerializer,
                    fileOptions.ReaderOptions);
            }

            ImportSerializeDeserializeToolkit.SerializeEdsMap(importTaskSerializer, edsOptions);
            ImportSerializeDeserializeToolkit.SerializeSelection(importTaskSerializer, queryOptions);
            ImportSerializeDeserializeToolkit.SerializeSplitOption(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeImportFromConnection(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedProject(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedObjects(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedServiceProvider(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedRepositoryId(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeConnectedSelectionIdPathList(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectedFileInfo(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectedRootInfo(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeSelectAllFromFolder(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeUnitOptions(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeToolOptionsFromExtension(importTaskSerializer, fileOptions);
            ImportSerializeDeserializeToolkit.SerializeIsFeatureService(importTaskSerializer, fileOptions);
        }

        /// <summary>
        /// Records what an import run produced on the definition's last execution. It does nothing
        /// when ResultFeatures is null. If the execution already has a result query, the work goes
        /// through UpdateTask, which applies removals or a full replacement. Otherwise a fresh
        /// query is built from the result features and network element ids, and the parent
        /// composite is re-aggregated when required.
        /// </summary>
        internal static void UpdateTaskResult(QuadriTaskDefinition importTaskDefinition,
            TaskUpdateProperties updateProperties)
        {
            if (updateProperties.ResultFeatures == null)
            {
                return;
            }

            ITaskFolder parentFolder = importTaskDefinition as ITaskFolder;
            QuadriTaskExecution taskExecution = importTaskDefinition.LastExecution;
            // Example: a plain import task that is not an ITaskFolder gets needToUpdateParent true
            // at once. A folder-like task sets it true only when the parent folder of its last
            // execution's definition is itself an import-tagged definition. If that parent is not
            // a QuadriTaskDefinition, the value stays false.
            bool HasSubTasksForReImport = parentFolder != null;
            bool needToUpdateParent = !HasSubTasksForReImport;
            if (HasSubTasksForReImport && importTaskDefinition.LastExecution != null)
            {
                var parenttask = taskExecution.Definition.ParentFolder as QuadriTaskDefinition;
                if (parenttask != null)
                {
                    needToUpdateParent = ImportProcessTaskSerializer.TaskTypeTag == parenttask.TaskTypeTag;
                }
            }

            // An existing result query means an earlier import already ran, so the incremental
            // path is taken and the fresh-build steps below are skipped.
            if (importTaskDefinition.LastExecution?.ResultQuery != null)
            {
                UpdateTask(importTaskDefinition, updateProperties, needToUpdateParent);
                return;
            }

            // First-time result: the features are grouped into a map of type id to instance ids,
            // and that map becomes the execution's query. SelectAll is false, so the query is
            // limited to the listed instances.
            Dictionary<int, List<int>> idsByType = updateProperties.ResultFeatures.GetFeatureIdsByTypeList();
            QuadriFeatureQuery resultTypeToInstanceQuery = new QuadriFeatureQuery();
            resultTypeToInstanceQuery.SetFeatureInstancesByType(idsByType);
            resultTypeToInstanceQuery.SelectAll = false;
            // When there is no last execution, the query is built but stored nowhere.
            if (importTaskDefinition.LastExecution != null)
            {
                importTaskDefinition.LastExecution.ResultQuery = resultTypeToInstanceQuery;
                importTaskDefinition.LastExecution.Time = DateTime.Now;
            }

            // A network element query is only created when ids were supplied; any earlier one is
            // replaced, not merged.
            if (updateProperties.NetworkElementIds?.Count > 0)
            {
                taskExecution.NetElementResultQuery =
                    QuadriNetElementQuery.CreateInstanceQuery(importTaskDefinition.Model.ModelId,
                        updateProperties.NetworkElementIds);
            }

            // UpdateParentTask rebuilds the parent from every sub-task's stored queries, so it
            // must run after this task's query has been assigned above.
            if (needToUpdateParent)
            {
                UpdateParentTask(importTaskDefinition.LastExecution?.Definition.ParentFolder);
            }
        }

        /// <summary>
        /// Updates this execution's feature and network element queries, then every sub-task of a
        /// composite, and only then the parent. The parent comes last because its aggregate is read
        /// from the sub-tasks' queries as they stand after this update.
        /// </summary>
        internal static void UpdateTask(QuadriTaskDefinition importTaskDefinition,
            TaskUpdateProperties updateProperties, bool needToUpdateParent)
        {
            UpdateTaskQuery(importTaskDefinition?.LastExecution, updateProperties);
            if (importTaskDefinition is QuadriCompositeTaskDefinition compositeTaskDefinition)
            {
                UpdateSubTasks(ref compositeTaskDefinition, updateProperties);
            }

            if (needToUpdateParent)
            {
                UpdateParentTask(importTaskDefinition?.LastExecution.Definition.ParentFolder);
            }
        }

        /// <summary>
        /// Feature query first, then network element query. Each returns early on its own when the
        /// execution has no such query.
        /// </summary>
        internal static void UpdateTaskQuery(QuadriTaskExecution taskExecution,
            TaskUpdateProperties updateProperties)
        {
            UpdateTaskFeatureQuery(taskExecution, updateProperties);
            UpdateTaskNetElemenQuery(taskExecution, updateProperties);
        }

        /// <summary>
        /// Does nothing when the execution has no result query. In a single-task re-import the
        /// query is replaced wholesale by the new ResultFeatures grouped by type. Otherwise the
        /// existing type-to-instances map is reduced by RemovedFeatureIds through
        /// RemoveIdsFromValueLists. In that branch new ResultFeatures are not added; only removals
        /// are applied.
        /// </summary>
        internal static void UpdateTaskFeatureQuery(QuadriTaskExecution taskExecution,
            TaskUpdateProperties updateProperties)
        {
            if (taskExecution.ResultQuery == null)
            {
                return;
            }

            Dictionary<int, List<int>> idsByTypeForResultQuery = null;
            if (updateProperties.IsSingleTaskReImport)
            {
                idsByTypeForResultQuery = updateProperties.ResultFeatures.GetFeatureIdsByTypeList();
            }
            else
            {
                // Update the feature type instance list
                // remove it if the feature is a remove deleted one.
                Dictionary<int, List<int>> resultIdsByType = taskExecution.ResultQuery.GetTypeInstancesMapFromTypeQuery();
                idsByTypeForResultQuery = ImportFileTaskAndFeatureToolkit.RemoveIdsFromValueLists(
                    ref resultIdsByType, updateProperties.RemovedFeatureIds);
            }

            // A new query object replaces the old one instead of being edited, and SelectAll is
            // false so only the listed instances are selected.
            QuadriFeatureQuery resultTypeToInstanceQuery = new QuadriFeatureQuery();
            resultTypeToInstanceQuery.SetFeatureInstancesByType(idsByTypeForResultQuery);
            resultTypeToInstanceQuery.SelectAll = false;

            taskExecution.ResultQuery = resultTypeToInstanceQuery;
            taskExecution.Time = DateTime.Now;
        }

        /// <summary>
        /// Does nothing to the ids unless RemovedNetworkElementIds has entries, though Time is
        /// still stamped. With removals, the remaining ids are the existing ones minus the removed
        /// ones, and then any new NetworkElementIds not already present are appended. Example:
        /// existing [10,11,12], removed [11], new [12,13] give kept [10,12], then 13 is added, so
        /// the result is [10,12,13].
        /// </summary>
        internal static void UpdateTaskNetElemenQuery(QuadriTaskExecution taskExecution,
            TaskUpdateProperties updateProperties)
        {
            if (taskExecution.NetElementResultQuery == null)
            {
                return;
            }

            List<int> resultNeTaskids = taskExecution.NetElementResultQuery.GetNetElementInstancesFromRefLinkSections();
            if (updateProperties.RemovedNetworkElementIds?.Count > 0)
            {

                // Despite its name, removedIdList holds the ids that remain. Except also drops
                // duplicate ids from the existing list.
                List<int> removedIdList = resultNeTaskids.Except(updateProperties.RemovedNetworkElementIds).ToList();

                if (updateProperties.NetworkElementIds?.Count > 0)
                {
                    // Only new ids absent from the remaining list are appended, so an id that
                    // survives the removal is never listed twice.
                    List<int> newIdList = updateProperties.NetworkElementIds.Where(id => !removedIdList.Contains(id)).ToList();
                    if (newIdList.Any())
                    {
                        removedIdList.AddRange(newIdList);
                    }
                }

                taskExecution.NetElementResultQuery =
                    QuadriNetElementQuery.CreateInstanceQuery(taskExecution.Model.ModelId, removedIdList);
            }

            // The timestamp is updated even when no removals were given and the query was left as
            // it was.
            taskExecution.Time = DateTime.Now;
        }

        /// <summary>
        /// Sub-task form of UpdateTaskNetElemenQuery. It only subtracts RemovedNetworkElementIds
        /// and never appends NetworkElementIds, so a sub-task's network element result can shrink
        /// but not grow here.
        /// </summary>
        internal static void UpdateSubTaskNetElemenQuery(QuadriTaskExecution taskExecution,
            TaskUpdateProperties updateProperties)
        {
            if (taskExecution.NetElementResultQuery == null)
            {
                return;
            }

            List<int> resultNeTaskids = taskExecution.NetElementResultQuery.GetNetElementInstancesFromRefLinkSections();
            if (updateProperties.RemovedNetworkElementIds?.Count > 0)
            {

                List<int> removedIdList = resultNeTaskids.Except(updateProperties.RemovedNetworkElementIds).ToList();

                taskExecution.NetElementResultQuery =
                    QuadriNetElementQuery.CreateInstanceQuery(taskExecution.Model.ModelId, removedIdList);
            }

            taskExecution.Time = DateTime.Now;
        }

        /// <summary>
        /// Returns 0 when the definition has never executed. Otherwise it counts the instances in
        /// the last execution's result query, stores that count in FeaturesImported and returns it.
        /// The serializer is not initialized here, so the caller must already have bound it.
        /// </summary>
        internal static int UpdateTaskProperties(QuadriTaskDefinition taskDefinition,
            ImportProcessTaskSerializer taskSerializer)
        {
            QuadriTaskExecution topTaskToUpdate = taskDefinition.LastExecution;
            if (topTaskToUpdate == null)
            {
                return 0;
            }

            var resultFeatures = topTaskToUpdate.ResultQuery.GetFeatureInstances();
            taskSerializer.FeaturesImported = resultFeatures.Count;
            // Don't set FileNames or FileVersions here, since it might already exist moters
            // containing other or same file names.
            return taskSerializer.FeaturesImported;
        }

        /// <summary>
        /// Refreshes serializer properties after a run. Single tasks and composites without import
        /// sub-tasks use UpdateSingleTaskProperties. For a composite, every sub-task with a result
        /// query adds to a total feature count and a joined file-name string. Example: sub-tasks
        /// reading a.ifc with 10 features and b.ifc with 5 give FeaturesImported 15 and FileNames
        /// "a.ifc;b.ifc". Re-import settings then come from fileOptions.
        /// </summary>
        internal static void UpdateTaskProperties(QuadriTaskDefinition topTaskDefinition,
            ImportProcessTaskSerializer taskSerializer, ref OpenFileToolOptions fileOptions)
        {
            var parentDefinition = topTaskDefinition as QuadriCompositeTaskDefinition;
            if (parentDefinition == null || parentDefinition.SubTaskTypeCount == 0 ||
                !AnyImportSubTasks(parentDefinition))
            {
                UpdateSingleTaskProperties(topTaskDefinition, taskSerializer, ref fileOptions);
                return;
            }

            // Update task properties-file names and Featurecount
            ImportProcessTaskSerializer subTaskSerializer = new ImportProcessTaskSerializer();
            int featuresImported = 0;
            string fileNames = string.Empty;
            // The caller's file list is cleared so that it ends up holding exactly one entry per
            // sub-task with results, in SubTaskTypes order.
            fileOptions.Filenames.Clear();
            // The parent serializer is bound before the loop, so the totals assigned after the
            // loop overwrite what InitializeNormal loaded.
            taskSerializer.InitializeNormal(parentDefinition);
            foreach (ITaskType subTaskDef in parentDefinition.SubTaskTypes)
            {
                var subTaskDefinition = subTaskDef as QuadriTaskDefinition;
                // Sub-tasks that never ran, or whose last run has no result query, add neither
                // features nor names.
                if (subTaskDefinition?.LastExecution?.ResultQuery == null)
                {
                    continue;
                }

                subTaskSerializer.InitializeNormal(subTaskDefinition);
                subTaskSerializer.FeaturesImported =
                    subTaskDefinition.LastExecution.ResultQuery.GetFeatureInstances().Count;
                featuresImported += subTaskSerializer.FeaturesImported;
                fileOptions.Filenames.Add(subTaskSerializer.FileNames);
                // The first name is taken as it is and later ones get a ";" prefix. If a
                // sub-task's FileNames is empty, the string stays empty and the next name gets no
                // separator.
                if (fileNames == string.Empty)
                {
                    fileNames += subTaskSerializer.FileNames;
                }
                else
                {
                    fileNames = fileNames + ";" + subTaskSerializer.FileNames;
                }

                // Connection and feature-service settings are copied from the parent serializer
                // onto the sub-task serializer. Remote fields are copied only when importing from
                // a connection, and sub-tool data only for feature services.
                subTaskSerializer.ImportFromConnection = taskSerializer.ImportFromConnection;
                // Remote specific
                if (subTaskSerializer.ImportFromConnection)
                {
                    subTaskSerializer.ConnectedProject = taskSerializer.ConnectedProject;
                    subTaskSerializer.ConnectedServiceProvider = taskSerializer.ConnectedServiceProvider;
                    subTaskSerializer.ConnectedObjectPath = taskSerializer.ConnectedObjectPath;
                    subTaskSerializer.ConnectedSelectionIdPaths = taskSerializer.ConnectedSelectionIdPaths;
                }
                subTaskSerializer.IsFeatureService = taskSerializer.IsFeatureService;
                if (subTaskSerializer.IsFeatureService)
                {
                    subTaskSerializer.SubToolIds = taskSerializer.SubToolIds;
                    subTaskSerializer.OptionsForSubTools = taskSerializer.OptionsForSubTools;
                }

            }

            // Parent totals are written only after every sub-task has been visited.
            taskSerializer.FeaturesImported = featuresImported;
            taskSerializer.FileNames = fileNames;
            taskSerializer.SelectAllFromFolder = fileOptions.SelectAllFromFolder;
            taskSerializer.ReImportMethod = fileOptions.ReaderOptions.ReImportMethod;
            taskSerializer.MergeAttributePolicy = fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod;
            taskSerializer.RemoveFeaturesOutsideAoi = fileOptions.RemoveFeaturesOutsideAoi;
        }

        /// <summary>
        /// Returns false for null or childless composites. Otherwise it returns true as soon as one
        /// direct QuadriTaskDefinition child carries the import task tag. Deeper levels are not
        /// searched.
        /// </summary>
        internal static bool AnyImportSubTasks(QuadriCompositeTaskDefinition compositeDefinition)
        {
            if (compositeDefinition == null)
            {
                return false;
            }

            if (compositeDefinition.SubTaskTypeCount != 0)
            {
                return compositeDefinition.SubTaskTypes.OfType<QuadriTaskDefinition>().Any(subTaskdefinition =>
                    subTaskdefinition.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag);
            }

            return false;
        }

        /// <summary>
        /// Same import-tag test as AnyImportSubTasks, but only over direct sub-tasks whose
        /// TaskTypeID equals one of the given types' ids. A sub-task matching several entries is
        /// added once per match, which does not change the Any result.
        /// </summary>
        internal static bool
            AnyImportSubTasksInTypes(QuadriCompositeTaskDefinition composite, Collection<QuadriTaskType> taskTypes)
        {
            if (composite == null)
            {
                return false;
            }

            if (composite.SubTaskTypeCount == 0)
            {
                return false;
            }

            Collection<ITaskType> filteredSubTasks = new Collection<ITaskType>();
            foreach (var subTask in composite.SubTaskTypes)
            {
                foreach (QuadriTaskType taskType in taskTypes)
                {
                    if (subTask.TaskTypeID == taskType.TaskTypeID)
                    {
                        filteredSubTasks.Add(subTask);
                    }
                }
            }

            if (filteredSubTasks.Count != 0)
            {
                return filteredSubTasks.OfType<QuadriTaskDefinition>().Any(subTaskdefinition =>
                    subTaskdefinition.TaskTypeTag == ImportProcessTaskSerializer.TaskTypeTag);
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless the task has a last execution with a result query. It then reloads
        /// the serializer from the definition, sets the feature count and copies re-import settings
        /// from fileOptions. fileOptions.Filenames is replaced by the serializer's FileNames only
        /// when that string is non-empty; otherwise the caller's list is left alone.
        /// </summary>
        internal static void UpdateSingleTaskProperties(QuadriTaskDefinition singleTaskDefinition,
            ImportProcessTaskSerializer taskSerializer, ref OpenFileToolOptions fileOptions)
        {
            if (singleTaskDefinition?.LastExecution?.ResultQuery == null)
            {
                return;
            }

            taskSerializer.InitializeNormal(singleTaskDefinition);
            taskSerializer.FeaturesImported =
                singleTaskDefinition.LastExecution.ResultQuery.GetFeatureInstances().Count();
            taskSerializer.SelectAllFromFolder = fileOptions.SelectAllFromFolder;
            taskSerializer.ReImportMethod = fileOptions.ReaderOptions.ReImportMethod;
            taskSerializer.MergeAttributePolicy = fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod;
            taskSerializer.RemoveFeaturesOutsideAoi = fileOptions.RemoveFeaturesOutsideAoi;
            if (!string.IsNullOrEmpty(taskSerializer.FileNames))
            {
                fileOptions.Filenames.Clear();
                fileOptions.Filenames.Add(taskSerializer.FileNames);
            }
        }

        /// <summary>
        /// Applies the feature query update and the removal-only network element update to every
        /// direct sub-task that has a last execution. The ref parameter is never reassigned.
        /// </summary>
        internal static void UpdateSubTasks(ref QuadriCompositeTaskDefinition parentTaskDefinition,
            TaskUpdateProperties updateProperties)
        {
            foreach (ITaskType subTaskDef in parentTaskDefinition.SubTaskTypes)
            {
                if (!(subTaskDef is QuadriTaskDefinition subTaskDefinition)
                    || subTaskDefinition.LastExecution == null)
                {
                    continue;
                }
                UpdateTaskFeatureQuery(subTaskDefinition.LastExecution, updateProperties);
                UpdateSubTaskNetElemenQuery(subTaskDefinition.LastExecution, updateProperties);
            }
        }

        /// <summary>
        /// Rebuilds a composite parent's results as the union of its sub-tasks' last results;
        /// non-composite folders are ignored. Example: sub A has type 3 with [1,2] and sub B has
        /// type 3 with [7] and type 4 with [9]; the parent gets type 3 with [1,2,7] and type 4 with
        /// [9]. Network element ids are concatenated without removing duplicates. The parent's
        /// previous queries are replaced, not merged.
        /// </summary>
        private static void UpdateParentTask(ITaskFolder parentTaskFolder)
        {
            if (!(parentTaskFolder is QuadriCompositeTaskDefinition compositeTask))
            {
                return;
            }

            QuadriTaskExecution taskExecutionToUpdate = compositeTask.LastExecution;
            QuadriFeatureQuery newResultQuery = new QuadriFeatureQuery { SelectAll = false };
            var resultIdsWithType = new Dictionary<int, List<int>>();
            var netElementIds = new List<int>();
            if (compositeTask.SubTaskTypes != null)
            {
                foreach (ITaskType subTaskDefinition in compositeTask.SubTaskTypes)
                {
                    var subTaskDef = subTaskDefinition as QuadriTaskDefinition;
                    // A null anywhere in the ?. chain gives null, and that sub-task is skipped for
                    // both features and network elements.
                    List<int> featureTypes = subTaskDef?.LastExecution?.ResultQuery?.FindListOfFeatureTypes();
                    if (featureTypes != null)
                    {
                        foreach (var typeId in featureTypes)
                        {
                            List<int> instances = subTaskDef.LastExecution?.ResultQuery.FindListOfFeatureInstancesByType(typeId);
                            // A type already seen from an earlier sub-task has its list extended;
                            // a new type takes this sub-task's list as its entry.
                            if (resultIdsWithType.ContainsKey(typeId))
                            {
                                resultIdsWithType[typeId].AddRange(instances);
                            }
                            else
                            {
                                resultIdsWithType.Add(typeId, instances);
                            }
                        }

                        // Network element ids are only gathered inside the feature-types branch,
                        // so a sub-task without a feature result contributes no network elements.
                        if (subTaskDef?.LastExecution?.NetElementResultQuery != null)
                        {
                            netElementIds.AddRange(subTaskDef?.LastExecution?.NetElementResultQuery.GetNetElementInstancesFromRefLinkSections());
                        }
                    }
                }

                // These assignments happen whenever SubTaskTypes is not null, even if nothing was
                // collected, so the parent can end up with empty feature and network element
                // queries.
                newResultQuery.SetFeatureInstancesByType(resultIdsWithType);
                taskExecutionToUpdate.ResultQuery = newResultQuery;
                taskExecutionToUpdate.NetElementResultQuery =
                    QuadriNetElementQuery.CreateInstanceQuery(taskExecutionToUpdate.Model.ModelId,
                        netElementIds);
                taskExecutionToUpdate.Time = DateTime.Now;
            }
        }

        /// <summary>
        /// Logs one warning per removed task id, naming the file its definition recorded. Every ";"
        /// is stripped before the file-name part is taken, so a stored "dir\a.ifc;" is reported as
        /// "a.ifc".
        /// </summary>
        internal static void ReportTasksToBeRemoved(List<int> removedTasks, QuadriModel model)
        {
            foreach (var taskid in removedTasks)
            {
                var subtask = model.TaskRoot.TaskIndex.FindTaskDefinition(taskid);
                ImportProcessTaskSerializer subTaskSerializer = new ImportProcessTaskSerializer();
                subTaskSerializer.InitializeNormal(subtask);
                string fileName = System.IO.Path.GetFileName(subTaskSerializer.FileNames.Replace(";", ""));
                Log.WarnFormat(Properties.Resources.RemoveFromFileNoLongerExist, fileName);
            }
        }

        /// <summary>
        /// If the definition itself is in the list, it is deleted and nothing else happens.
        /// Otherwise, for a composite, the direct sub-tasks whose ids are listed are deleted inside
        /// one BeginUpdate/EndUpdate pair and the composite's last execution is re-stamped. Deeper
        /// descendants are not examined.
        /// </summary>
        internal static void RemoveTasksFromDefinitionByIds(QuadriTaskDefinition taskDefinition,
            List<int> tasksToBeDeleted)
        {
            if (tasksToBeDeleted.Contains(taskDefinition.TaskTypeID))
            {
                taskDefinition.Delete();
                return;
            }

            if (!(taskDefinition is QuadriCompositeTaskDefinition compositeDefinition))
            {
                return;
            }

            // Matches are copied into a list before any Delete call, so SubTaskTypes is not
            // enumerated while it changes.
            List<ITaskType> subTasksToBeDeleted = compositeDefinition.SubTaskTypes
                .Where(subTask => tasksToBeDeleted.Contains(subTask.TaskTypeID)).ToList();
            taskDefinition.Model.BeginUpdate();
            for (int i = subTasksToBeDeleted.Count - 1; i >= 0; i--)
            {
                subTasksToBeDeleted[i].Delete();
            }

            compositeDefinition.LastExecution.Time = DateTime.Now;
            taskDefinition.Model.EndUpdate();
        }

        /// <summary>
        /// Trims execution history. Direct sub-tasks with more than one execution are trimmed
        /// first, then the definition itself; RemoveExecutions only acts on import-tagged
        /// definitions.
        /// </summary>
        internal static void RemovePreviousImportTaskExecutions(QuadriTaskDefinition taskDefinition)
        {
            // find all children
            if (taskDefinition is QuadriCompositeTaskDefinition compositeDefinition && compositeDefinition.SubTaskTypeCount > 0)
            {
                var subtasks = compositeDefinition.SubTaskTypes.Select((ITaskType subTaskDef) => subTaskDef as QuadriTaskDefinition)
                    .Where(taskDef => taskDef != null && taskDef.Executions.Count > 1);
                foreach (QuadriTaskDefinition subTaskDefinition in subtasks)
                {
                    RemoveExecutions(subTaskDefinition);
                }
            }
            RemoveExecutions(taskDefinition);

        }

        /// <summary>
        /// Keeps only the last execution of an import-tagged definition. Example: executions 4, 7
        /// and 9 with 9 as the last one cause 4 and 7 to be deleted. Definitions with another tag,
        /// no last execution, or a single execution are left as they are.
        /// </summary>
        private static void RemoveExecutions(QuadriTaskDefinition taskDef)
        {
            if (taskDef.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag)
            {
                return;
            }

            var lastTaskExecution = taskDef.LastExecution;
            if (lastTaskExecution == null || taskDef.Executions.Count == 1)
            {
                return;
            }

            // The ids are collected into a list first so that Executions is not enumerated while
            // DeleteTaskExecution changes it.
            var taskExecutionIds = taskDef.Executions.Where(taskExecution => taskExecution != lastTaskExecution)
                .Select(taskExecution => taskExecution.ID).ToList();
            foreach (int id in taskExecutionIds)
            {
                taskDef.DeleteTaskExecution(id);
            }
        }

        /// <summary>
        /// Returns a new collection of the input files, in their original order, leaving out any
        /// file whose import task already exists. Example: "dir\Road.ifc" becomes the name "Import
        /// Road.ifc"; an existing import-tagged task named "import road.ifc" matches
        /// case-insensitively, so an error is logged and that file is skipped. The input collection
        /// is not changed.
        /// </summary>
        public static Collection<string> GetFilesWithNoExistingImportTask(Collection<string> filesToRead,
            QuadriModel destinationModel)
        {
            Collection<string> filestoImport = new Collection<string>();
            foreach (string fileToRead in filesToRead)
            {
                string importTaskName = "Import " + System.IO.Path.GetFileName(fileToRead);
                string importTypeTag = ImportProcessTaskSerializer.TaskTypeTag;

                if (HasTaskWithSameNameAndType(importTaskName, importTypeTag, destinationModel))
                {
                    Log.ErrorFormat(Properties.Resources.TaskWithSameNameAndTypeExist, importTaskName, fileToRead);
                    continue;
                }

                filestoImport.Add(fileToRead);
            }

            return filestoImport;
        }

        /// <summary>
        /// Scans every entry in the model's task index. Both tag and name are compared with ordinal
        /// case-insensitive rules, and the scan stops at the first match. Entries that are not
        /// QuadriTaskDefinition never match.
        /// </summary>
        public static bool HasTaskWithSameNameAndType(string taskname, string taskTypeTag,
            QuadriModel destinationModel)
        {
            var taskTypes = destinationModel.TaskTree.TaskIndex.All;
            bool hasSameTaskType = false;
            foreach (var taskType in taskTypes)
            {
                var taskdefinition = taskType as QuadriTaskDefinition;
                if (taskdefinition != null && taskTypeTag.Equals(taskdefinition.TaskTypeTag,
                        StringComparison.OrdinalIgnoreCase)
                    && taskname.Equals(taskType.Name, StringComparison.OrdinalIgnoreCase))
                {
                    hasSameTaskType = true;
                    break;
                }
            }

            return hasSameTaskType;
        }

        /// <summary>
        /// Recursive, children-first pruning of the task tree. A composite is deleted when its tag
        /// is not the import tag, it has no children left, and it either never ran or has no
        /// feature and no network element results. A plain folder is deleted whenever it is empty
        /// after its children are pruned. A non-import leaf is deleted when it never ran or its
        /// queries return nothing. Import-tagged leaves are never deleted here.
        /// </summary>
        public static void RemoveEmptyTasksOtherThanImport(ITaskType taskType)
        {
            var model = taskType.Model;
            if (taskType is QuadriCompositeTaskDefinition compositeDefinition &&
                compositeDefinition.SubTaskTypeCount > 0)
            {
                // A snapshot list is indexed from last to first, so deletions made during
                // recursion do not shift the entries still to be visited.
                var subTasks = compositeDefinition.SubTaskTypes.ToList();
                for (int i = compositeDefinition.SubTaskTypes.Count() - 1; i >= 0; i--)
                {
                    RemoveEmptyTasksOtherThanImport(subTasks[i]);
                }

                // SubTaskTypeCount is read again after the recursion, so children deleted just
                // above count as gone.
                if (compositeDefinition.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag &&
                    compositeDefinition.SubTaskTypeCount == 0)
                {
                    if (compositeDefinition.LastExecution == null
                        || (!ImportFileTaskAndFeatureToolkit.HasAnyFeatureInstancesFromTypeQuery(compositeDefinition.LastExecution.ResultQuery, model)
                            && (compositeDefinition.LastExecution.NetElementResultQuery == null
                            || compositeDefinition.LastExecution.NetElementResultQuery?.GetNetElementInstancesFromRefLinkSections().Count == 0)))
                    {
                        compositeDefinition.Delete();
                    }
                }
            }
            else if (taskType is QuadriTaskFolder folder)
            {
                if (folder.SubTaskTypeCount > 0)
                {
                    var subTasks = folder.SubTaskTypes.ToList();
                    for (int i = folder.SubTaskTypes.Count() - 1; i >= 0; i--)
                    {
                        RemoveEmptyTasksOtherThanImport(subTasks[i]);
                    }
                }

                if (folder.SubTaskTypeCount == 0)
                {
                    folder.Delete();
                }
            }
            else if (taskType is QuadriTaskDefinition taskdefinition
                     && taskdefinition.TaskTypeTag != ImportProcessTaskSerializer.TaskTypeTag)
            {
                if (taskdefinition.LastExecution == null)
                {
                    taskdefinition.Delete();
                }
                else
                {
                    // Both stored queries are evaluated in memory against the model. A network
                    // element result that is null or not a QuadriNetElementSet counts as having no
                    // network elements.
                    var resultQuery = model.RunQueryInMemory(taskdefinition.LastExecution.ResultQuery);
                    bool hasResultFeatures = resultQuery.Count > 0;
                    var neResultQuery =
                        model.RunQueryInMemory(taskdefinition.LastExecution.NetElementResultQuery) as
                            QuadriNetElementSet;
                    bool hasResultNetElements = neResultQuery != null && neResultQuery.Count > 0;
                    if (!hasResultFeatures && !hasResultNetElements)
                    {
                        taskdefinition.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Collects every task tagged "AlignmentDesign" into a set and runs a network element
        /// selection for each one. Each task owning more than one network element gets an error
        /// logged. All such tasks are logged before true is returned; false means none exceeded
        /// one.
        /// </summary>
        public static bool HasInValidAlignmentTasks(QuadriModel model)
        {
            var taskTypes = model.TaskTree.TaskIndex.All;
            var alignmentTasks = new HashSet<QuadriTaskDefinition>();
            bool hasInvalidAlignments = false;
            var invalidAlignments = new List<QuadriTaskDefinition>();
            var taskdefinitions = taskTypes.OfType<QuadriTaskDefinition>().Where(taskDefinition => taskDefinition.TaskTypeTag == "AlignmentDesign");
            foreach (QuadriTaskDefinition taskDefinition in taskdefinitions)
            {
                alignmentTasks.Add(taskDefinition);
            }

            foreach (QuadriTaskDefinition taskDefinition in alignmentTasks)
            {
                var taskNetElements = GetNetElementsForTask(taskDefinition);
                // if more than one there is potential risk!
                if (taskNetElements.Count > 1)
                {
                    invalidAlignments.Add(taskDefinition);
                    Log.ErrorFormat(Properties.Resources.AlignmentTaskMoreThanOne, taskDefinition);
                    hasInvalidAlignments = true;
                }
            }

            return hasInvalidAlignments;
        }

        /// <summary>
        /// For every alignment-design task that owns features, deletes those features that have no
        /// connected network element. It then warns if the task's result query still lists any of
        /// them.
        /// </summary>
        public static void EvaluateAlignmentAndRemoveNotConnectedFeatures(QuadriModel model)
        {
            var taskTypes = model.TaskTree.TaskIndex.All;
            var alignmentTasks = new HashSet<QuadriTaskDefinition>();
            var taskdefinitions = taskTypes.OfType<QuadriTaskDefinition>().Where(taskDefinition => taskDefinition.TaskTypeTag == "AlignmentDesign");
            foreach (QuadriTaskDefinition taskDefinition in taskdefinitions)
            {
                alignmentTasks.Add(taskDefinition);
            }

            foreach (QuadriTaskDefinition taskDefinition in alignmentTasks)
            {
                var taskfeatures = GetFeaturesForTask(taskDefinition);
                var alignmentTask = taskDefinition;
                if (taskfeatures.Count > 0)
                {
                    DeleteFeaturesWithNoNetElement(model, taskfeatures, ref alignmentTask);
                }
            }
        }

        /// <summary>
        /// Compares each alignment-design task's result query with the features the task actually
        /// owns and warns about query ids with no existing feature. The return on an empty feature
        /// set leaves the whole method, so any alignment tasks after that one are not checked.
        /// </summary>
        public static void AnalyseTaskResults(QuadriModel model)
        {
            var taskTypes = model.TaskTree.TaskIndex.All;
            var alignmentTasks = new HashSet<QuadriTaskDefinition>();
            var taskdefinitions = taskTypes.OfType<QuadriTaskDefinition>().Where(taskDefinition => taskDefinition.TaskTypeTag == "AlignmentDesign");
            foreach (QuadriTaskDefinition taskDefinition in taskdefinitions)
            {
                alignmentTasks.Add(taskDefinition);
            }

            foreach (QuadriTaskDefinition taskDefinition in alignmentTasks)
            {
                var taskfeatures = GetFeaturesForTask(taskDefinition);
                var alignmentTask = taskDefinition;
                if (taskfeatures.Count == 0)
                {
                    return;
                }

                var features = ImportFileTaskAndFeatureToolkit.FeatureSetToList(taskfeatures);
                var featureInstances = features.Select(p1 => p1.FeatureId).ToList();
                VerifyAlignmentQueryFromResultModel(taskDefinition, featureInstances);
            }
        }

        /// <summary>
        /// Builds a network-element-only selection in the task's model, restricted to this task's
        /// id, with SelectAll on the network element query. The in-memory result is cast with as.
        /// </summary>
        private static QuadriNetElementSet GetNetElementsForTask(QuadriTaskDefinition taskDefinition)
        {
            QuadriSelection netSelection = new QuadriSelection(taskDefinition.Model.ModelId)
            {
                NetElementQuery = { SelectAll = true },
                IsNetElementQuery = true
            };
            netSelection.ChoosenTaskDefinitionIds.Add(taskDefinition.TaskTypeID);
            return taskDefinition.Model.RunQueryInMemory(netSelection) as QuadriNetElementSet;
        }

        /// <summary>
        /// Feature counterpart of GetNetElementsForTask: selects all features that belong to this
        /// task id and casts the in-memory result to a feature set.
        /// </summary>
        private static QuadriFeatureSet GetFeaturesForTask(QuadriTaskDefinition taskDefinition)
        {
            QuadriSelection selection = new QuadriSelection(taskDefinition.Model.ModelId)
            {
                FeatureQuery = { SelectAll = true }
            };
            selection.ChoosenTaskDefinitionIds.Add(taskDefinition.TaskTypeID);
            return taskDefinition.Model.RunQueryInMemory(selection) as QuadriFeatureSet;
        }

        /// <summary>
        /// Returns the features of the set that have zero connected network elements. This is the
        /// same test DeleteFeaturesWithNoNetElement applies, but nothing is deleted here.
        /// </summary>
        private static List<QuadriFeatureItem> FeaturesWithNoNetElement(QuadriFeatureSet features)
        {
            var result = new List<QuadriFeatureItem>();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                if (feature.GetConnectedNetElements().Count == 0)
                {
                    result.Add(feature);
                }
            }

            return result;
        }

        /// <summary>
        /// Gathers the unconnected features into an empty set from the project and records their
        /// ids. It deletes them inside BeginUpdate/EndUpdate with one warning that gives the count.
        /// The ids are kept before deletion so VerifyAlignmentQuery can still compare them with the
        /// task's query afterwards.
        /// </summary>
        private static void DeleteFeaturesWithNoNetElement(QuadriModel model, QuadriFeatureSet features,
            ref QuadriTaskDefinition alignmentTask)
        {
            QuadriFeatureSet featuresToDelete = model.Project.GetEmptyFeatureSet();
            var featureIds = new List<int>();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                if (feature.GetConnectedNetElements().Count == 0)
                {
                    featuresToDelete.AddItem(feature);
                    featureIds.Add(feature.FeatureId);
                }
            }

            if (featuresToDelete.Count > 0)
            {
                Log.WarnFormat(Properties.Resources.CleaningUpAlignmentTask, alignmentTask.Name,
                    featuresToDelete.Count);
                model.BeginUpdate();
                featuresToDelete.DeleteFeatures();
                model.EndUpdate();
            }

            // verifying alignment query to make sure that none of these features is there
            VerifyAlignmentQuery(alignmentTask, featureIds);
        }

        /// <summary>
        /// Warns when the task's result query lists ids that are not among the existing feature
        /// instances. Example: query [1,2,3] against features [1,3] leaves the difference [2], so
        /// the warning reports 1. An empty query returns early without a warning.
        /// </summary>
        private static void VerifyAlignmentQueryFromResultModel(QuadriTaskDefinition alignmentTask,
            List<int> featureInstances)
        {
            QuadriFeatureQuery query = alignmentTask.LastExecution.ResultQuery;
            var queryids = query.GetFeatureInstances();
            if (queryids.Count == 0)
            {
                return;
            }

            var diff = queryids.Except(featureInstances);
            if (diff?.ToList().Count > 0)
            {
                Log.WarnFormat("Number of features in alignment {0} query not existing as features {1}",
                    alignmentTask.Name,
                    diff.ToList().Count);
            }
        }

        /// <summary>
        /// Warns when ids that were just deleted are still in the task's result query. Example:
        /// query [1,2,3] and deleted [2,5] intersect in [2], so the warning reports 1.
        /// </summary>
        private static void VerifyAlignmentQuery(QuadriTaskDefinition alignmentTask, List<int> featureInstances)
        {
            QuadriFeatureQuery query = alignmentTask.LastExecution.ResultQuery;
            var queryinstances = query.GetFeatureInstances();
            if (queryinstances.Count == 0)
            {
                return;
            }

            var commonIds = queryinstances.Intersect(featureInstances).ToList();
            if (commonIds.Count > 0)
            {
                Log.WarnFormat("Number of features in alignment {0} to be deleted {1}", alignmentTask.Name,
                    commonIds.Count);
            }
        }

        /// <summary>
        /// Deletes direct child folders of the top composite whose names start with the adapter's
        /// format name and match a stale file. Example: with prefix "Fmt", a file read as
        /// "dir\b.ifc" gives the name "Fmt b.ifc", and a task to be deleted named "Import c.ifc"
        /// gives "Fmt c.ifc". Matching is case-insensitive, and folders are deleted from last to
        /// first.
        /// </summary>
        internal static void CleanUpObsoleteTaskStructure(PrePostCopyProperties copyProperties)
        {
            OpenFileToolOptions fileOptions = copyProperties.FileOptions;
            QuadriTaskDefinition topTaskDef = copyProperties.TaskDefinition;
            string folderPrefix = fileOptions.Adapter.SupportedFormatName;
            // IfcBridging -> sub tasks top task (added by converter)
            // IfcBrideging2 -> sub tasks top task (added by Custom converter with file names as sub task names
            if (!(topTaskDef is QuadriCompositeTaskDefinition compositeTask) ||
                compositeTask.SubTaskTypeCount == 0)
            {
                return;
            }

            // Only folder-typed direct children whose names start with the prefix, compared
            // case-insensitively, are candidates; when there are none the method stops early.
            List<QuadriTaskFolder> subTasks = compositeTask.SubTaskTypes.OfType<QuadriTaskFolder>()
                 .Where(sub => sub.Name.StartsWith(folderPrefix,StringComparison.OrdinalIgnoreCase)).ToList();
            if (!subTasks.Any())
            {
                return;
            }

            List<string> namesToBeExected = new List<string>();
            foreach (string oldFileRead in fileOptions.FilesReadForCurrentExecution)
            {
                string fileName = folderPrefix + " " + System.IO.Path.GetFileName(oldFileRead);
                namesToBeExected.Add(fileName);
            }

            if (fileOptions.TasksToBeDeleted.Any())
            {
                foreach (int taskId in fileOptions.TasksToBeDeleted)
                {
                    var taskWithFName = compositeTask.GetSubTaskType(taskId);
                    // Replace strips every "Import " occurrence in the name, not only a leading
                    // one. A name that becomes empty is not added.
                    var taskName = taskWithFName.Name.Replace("Import ", "");
                    if (!string.IsNullOrEmpty(taskName))
                    {
                        namesToBeExected.Add(folderPrefix + " " +taskName);
                    }
                }
            }

            List<QuadriTaskFolder> taskFolders = new List<QuadriTaskFolder>();
            foreach (QuadriTaskFolder taskFolder in subTasks)
            {
                foreach (string fileName in namesToBeExected)
                {
                    if (taskFolder.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                    {
                        taskFolders.Add(taskFolder);
                    }
                }
            }

            for (int i = taskFolders.Count - 1; i > -1; i--)
            {
                taskFolders[i].Delete();
            }
        }

        /// <summary>
        /// Within the top composite, deletes each direct non-composite task definition whose name
        /// exactly equals the name of a composite sibling. The comparison is case-sensitive because
        /// List.Contains uses default string equality. Candidates are collected first and then
        /// deleted from last to first.
        /// </summary>
        internal static void RemoveObsoleteSingleTasks(PrePostCopyProperties copyProperties)
        {
            OpenFileToolOptions fileOptions = copyProperties.FileOptions;
            QuadriTaskDefinition topTaskDef = copyProperties.TaskDefinition;
            if (!(topTaskDef is QuadriCompositeTaskDefinition compositeTask) || compositeTask.SubTaskTypeCount == 0)
            {
                return;
            }

            List<QuadriTaskDefinition> taskDefinitions = new List<QuadriTaskDefinition>();
            var existingTaskNames = new List<string>();
            var compositeTasks = compositeTask.SubTaskTypes.OfType<QuadriCompositeTaskDefinition>().ToList();
            foreach (var composite in compositeTasks)
            {
                existingTaskNames.Add(composite.Name);
            }
            var subTasks = compositeTask.SubTaskTypes.OfType<QuadriTaskDefinition>().ToList();

            foreach (var subTask in subTasks)
            {
                if (!(subTask is QuadriCompositeTaskDefinition) && existingTaskNames.Contains(subTask.Name))
                {
                taskDefinitions.Add(subTask);
                }
            }



            for (int i = taskDefinitions.Count - 1; i > -1; i--)
            {
                taskDefinitions[i].Delete();
            }
        }

        #region Nested types

        /// <summary>
        /// Carries one run's outcome into UpdateTaskResult, UpdateTask and the query updaters. As a
        /// struct it is copied when passed, but the lists and feature set inside are references
        /// shared with the caller.
        /// </summary>
        public struct TaskUpdateProperties
        {
            /// <summary>
            /// Features produced by the run. When it is null, UpdateTaskResult does nothing; in a
            /// single-task re-import it replaces the feature query wholesale.
            /// </summary>
            public QuadriFeatureSet ResultFeatures;
            /// <summary>
            /// Network element ids produced by the run. They build the first network element query
            /// and are appended after removals in UpdateTaskNetElemenQuery.
            /// </summary>
            public List<int> NetworkElementIds;
            /// <summary>
            /// Feature ids to subtract from an existing result query when IsSingleTaskReImport is
            /// false.
            /// </summary>
            public List<int> RemovedFeatureIds;
            /// <summary>
            /// Network element ids to subtract. When this list is null or empty, the network
            /// element queries are left unchanged.
            /// </summary>
            public List<int> RemovedNetworkElementIds;
            /// <summary>
            /// True replaces a task's feature query with ResultFeatures; false keeps the existing
            /// query and only subtracts RemovedFeatureIds.
            /// </summary>
            public bool IsSingleTaskReImport;

            public TaskUpdateProperties(QuadriFeatureSet resultFeatures, List<int> networkElementIds,
                List<int> removedFeatureIds, List<int> removedNetworkElementIds, bool isSingleTaskReImport)
            {
                ResultFeatures = resultFeatures;
                NetworkElementIds = networkElementIds;
                RemovedFeatureIds = removedFeatureIds;
                RemovedNetworkElementIds = removedNetworkElementIds;
                this.IsSingleTaskReImport = isSingleTaskReImport;
            }
        }

        #endregion
    }
}
