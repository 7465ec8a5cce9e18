/*
 * Builds, configures and fills Quadri models for import and export. Project creation arguments
 * (feature catalogue owner, producer, registry id and file, CRS) are taken from existing models or
 * from an adapter and used to create temporary models. QuadriModelCopyArgs objects decide which
 * task types and features move between models. On import, CopyTempToDestModel picks the model
 * holding the data from the file, convert or CRS options, builds its copy arguments with
 * SetCopyArgsForMainModel, and passes them through CopyFromTemporaryModel to CopyModel. The only
 * static state touched is Novapoint.CurrentBinder, read by CreateQuadriProjectCreateArgsForAdpater
 * and extended by AddToBinder.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using DuplicateChecker = Cyvovo.Novapoint.DoubletChecker;
using Cyvovo.Novapoint.ImExNovapoint;
using ProcessTasks = Cyvovo.Novapoint.Tools;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.DoubletChecker;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Provides several extension methods that manipulates models
    /// </summary>
    public class ModelHelper
    {
        /// <summary>
        /// Create a new temporary model from the configuration of the destination model. The CRS used in the temporary
        /// model comes from the source model.
        /// </summary>
        /// <param name="sourceModel">Model to create the temporary model from</param>
        internal static Cyvovo.Novapoint.Core.QuadriModel CreateModelFromDestWithCrsfromSource(QuadriModel sourceModel, QuadriModel destinationModel, string modelName)
        {
            // Both models are checked before the arguments are built because
            // GetProjectArgsFromDestWithCrsFromSource dereferences them without checking; either
            // null gives null instead of a temporary model.
            if (destinationModel == null) return null;          
            if (sourceModel == null) return null;
            // Catalogue settings come from the destination and the CRS from the source, so the
            // temporary model uses the destination's feature types in the source's coordinates.
            QuadriProjectCreateArgs projectArgs = GetProjectArgsFromDestWithCrsFromSource(sourceModel, destinationModel);
            return Cyvovo.Novapoint.Core.QuadriModel.CreateTemporary(modelName, projectArgs);
        }


        /// <summary>
        /// Return project arguments with crs from source model. Arguments can be used to create new destination model.
        /// </summary>
        internal static QuadriProjectCreateArgs GetProjectArgsFromDestWithCrsFromSource(QuadriModel sourceModel,
            QuadriModel destinationModel)
        {
            // A non-empty catalogue file name is joined to the destination's model folder with a
            // backslash, giving folder + "\" + name. A null or empty name gives an empty string
            // rather than the bare folder path.
            var featureCatalogPath = String.IsNullOrEmpty(destinationModel.Information.FeatureCatalogueFileName) ? "" : destinationModel.GetModelPath() + "\\" + destinationModel.Information.FeatureCatalogueFileName;
            // Unlike GetProjectArgsFromModel, the registry file name here is the joined path built
            // above, and the CRS is wrapped from the source project rather than the destination.
            return new QuadriProjectCreateArgs()
            {
                Owner = destinationModel.Project.FeatureCatalogue.Owner,
                Producer = destinationModel.Project.FeatureCatalogue.Producer,
                TypeRegistryId = destinationModel.Project.FeatureCatalogue.PersistentId,
                TypeRegistryFileName = featureCatalogPath,
                CRS = new CrsData(sourceModel.Project.CRS)
            };
        }

        /// <summary>
        /// Get project arguments from a given model. To be used when creating a new model that should have
        /// and identical configuration of another specified model.
        /// </summary>
        /// <param name="model">The model to use as the base for the arguments</param>
        /// <returns>Porject arguments that have the same configuration as the model</returns>
        public static QuadriProjectCreateArgs GetProjectArgsFromModel(QuadriModel model)
        {
            // The model is not null-checked, so a null argument fails here.
            QuadriProject project = model.Project;

            // Every catalogue field and the CRS come from the same project, so a model created
            // from these arguments mirrors the given one.
            return new QuadriProjectCreateArgs()
            {
                Owner = project.FeatureCatalogue.Owner,
                Producer = project.FeatureCatalogue.Producer,
                TypeRegistryId = project.FeatureCatalogue.PersistentId,
                TypeRegistryFileName = project.FeatureCatalogue.FileName,
                CRS = new CrsData(project.CRS)
            };
        }

        /// <summary>
        /// Create a project argument with a default feature catalog for the passed adapter.
        /// </summary>
        public static QuadriProjectCreateArgs CreateQuadriProjectCreateArgsForAdpater(
            Cyvovo.Novapoint.Tools.OpenFileToolOptions options)
        {
            var typeRegistry = options.Adapter.TypeRegistryID;
            // For adapters whose registry depends on the destination, the full configuration is
            // copied from the explicit destination model first, then from the binder's active
            // model. If neither exists, the adapter's own registry id is used below.
            if (options.Adapter.HasTypeRegistryDependentOnDestinationModel)
            {
                if (options.DestinationModel != null) return GetProjectArgsFromModel(options.DestinationModel);
                // The null-conditional lets this fall through when there is no current binder.
                if (Novapoint.CurrentBinder?.ActiveModel != null) return GetProjectArgsFromModel(Novapoint.CurrentBinder.ActiveModel);
            }

            // A registry id of zero is treated as unset and replaced by the default id.
            if (typeRegistry == 0)
            {
                typeRegistry = QuadriProjectCreateArgs.DefaultTypeRegistryId;
            } 

            // Only TypeRegistryId is set; owner, producer, file name and CRS keep whatever
            // defaults QuadriProjectCreateArgs gives them.
            return new QuadriProjectCreateArgs()
            {
                TypeRegistryId = typeRegistry
            };
        }

        /// <summary>
        /// Create a new temporary model with the same configuration (feature catalogue and coordinate reference system) as the specified model
        /// </summary>
        /// <param name="model">Source model to create new model from</param>
        /// <param name="modelName">Name of temporary model to create</param>
        internal static Cyvovo.Novapoint.Core.QuadriModel CreateModelFromSource(QuadriModel model, string modelName)
        {
            QuadriModel copyModel = null;
            // Unlike CreateModelFromDestWithCrsfromSource, there is no null check, so a null model
            // fails inside GetProjectArgsFromModel.
            QuadriProjectCreateArgs projectArgs = GetProjectArgsFromModel(model);
            copyModel = QuadriModel.CreateTemporary(modelName, projectArgs);

            return copyModel;
        }


        /// <summary>
        /// Check if sourceModel CRS match destinationModel CRS
        /// </summary>
        /// <param name="sourceModel">The model to compare with destinationModel</param>
        /// <param name="destinationModel">The model to compare withe sourceModel</param> 
        /// <returns>Returns true if the models CRS match, otherwise false</returns>
        internal static bool HasSameCrs(QuadriModel sourceModel,
            QuadriModel destinationModel)
        {
            var result = true;
            // RequiresTransformation returning true is treated as a CRS mismatch. The mismatch is
            // reported to the user logger as an error and false is returned; no exception is
            // thrown.
            if (sourceModel.Project.CRS.RequiresTransformation(destinationModel.Project.CRS))
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Error(
                    $"Unable to copy data into main model due to incompatible coordinate reference systems. Expected {destinationModel.Project.CRS}, received {sourceModel.Project.CRS}");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Copy the temporary model into the destination model
        /// </summary>
        internal static QuadriFeatureSet CopyTempToDestModel(QuadriTaskDefinition importTaskDefinition, bool isQueryModel, Cyvovo.Novapoint.Tools.OpenFileToolOptions fileOptions, Cyvovo.Novapoint.Tools.ConvertModelToolOptions convertOptions, Cyvovo.Novapoint.Tools.AssignCrsToolOptions crsOptions, Cyvovo.Novapoint.Core.Tools.FeatureQueryToolOptions queryOptions, List<int> netElementIds, QuadriFeatureIdList featureIdList)
        {
            QuadriFeatureSet resultFeatureSet;
            int removedTaskId = 0;
            // The import task definition is treated as a folder only when it implements
            // ITaskFolder; otherwise parentFolder is null.
            ITaskFolder parentFolder = (importTaskDefinition as ITaskFolder);
            bool importTaskIsFolder = parentFolder != null;

            // Three flags choose the model that holds the data, and exactly one is true. With A =
            // AllowCopyFromFilesModel and T = TransformationCompleted: A true and T false gives
            // fileImport; T true gives nonFileImport; A and T both false gives defaultImport.
            var fileImport = fileOptions.AllowCopyFromFilesModel && (!crsOptions.TransformationCompleted);

            var nonFileImport = (!fileImport) && crsOptions.TransformationCompleted;

            var defaultImport = (!fileImport) && (!nonFileImport);

            QuadriModel copiedModel = null;

            var destinationModel = fileOptions.DestinationModel;
            if (fileImport)
            {
                var filesModel = fileOptions.Model;
                // The files model is cast with 'as', so a non-QuadriModel leaves copiedModel null.
                copiedModel = copiedModel = filesModel as QuadriModel;
            }

            if (defaultImport)
            {
                copiedModel = convertOptions.ResultModel;
            }

            if (nonFileImport)
            {
                copiedModel = crsOptions.TransformModel;
            }

            // copiedModel is dereferenced here, so the branch chosen above must have produced a
            // model.
            if (importTaskIsFolder && copiedModel.Category == QuadriModelCategory.Import)
            {
                // For folder imports from an Import-category model, the returned id is passed to
                // SetCopyArgsForMainModel, which drops it from the chosen task ids. When this call
                // is skipped, removedTaskId stays zero.
                removedTaskId = ImportFileTaskAndFeatureToolkit.CheckRemoveFileTask(copiedModel, fileOptions.Filenames, fileOptions.IsMultiImportFromOrigin);
            }

            var parentTaskFolder = null as ITaskFolder;
            // Selected tasks go straight into the import folder only when it is a folder, the
            // reimport option asks for it and a query selection is used. Otherwise the import
            // folder is used unless the adapter imports tasks in parallel, in which case the
            // import task's own parent folder is used.
            if ((importTaskIsFolder && fileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder) && isQueryModel)
            {
                parentTaskFolder = (ITaskFolder)importTaskDefinition;
            }
            else
            {
                parentTaskFolder = importTaskIsFolder && (!fileOptions.Adapter.DoImportTasksInParallel()) ? (ITaskFolder)importTaskDefinition : importTaskDefinition.ParentFolder;
            }

            // No doublet dictionary is passed; the doublet information used for feature copying is
            // read from fileOptions inside SetCopyArgsForMainModel.
            var copyArgs = SetCopyArgsForMainModel(isQueryModel, copiedModel, fileOptions, convertOptions, queryOptions, removedTaskId, null);

            if (fileImport)
            {
                // Only direct file imports get the reimport adjustments to the copy arguments.
                ImportFileTaskAndFeatureToolkit.UpdateCopyArgsForReImport(copiedModel, copyArgs);
            }

            // The success flag is ignored; a null feature set from a null source or destination is
            // returned unchanged.
            CopyFromTemporaryModel(out resultFeatureSet, copiedModel, destinationModel, parentTaskFolder, copyArgs, netElementIds, featureIdList);

            return resultFeatureSet;
        }


        /// <summary>
        /// Wraps CopyModel and reports success as a non-null result feature set.
        /// </summary>
        static bool CopyFromTemporaryModel(out QuadriFeatureSet resultFeatureSet, QuadriModel sourceModel, QuadriModel destinationModel, ITaskFolder parentFolder, QuadriModelCopyArgs copyArgs, List<int> newNetElementIds, QuadriFeatureIdList featureIdList)
        {
            resultFeatureSet = CopyModel(sourceModel, destinationModel, parentFolder, copyArgs, newNetElementIds, featureIdList);
            return resultFeatureSet != null;
        }

        /// <summary>
        /// Create arguments to copy all features from main model to the temporary model.
        /// </summary>
        /// <returns>Return copy arguments without the use of a selection</returns>
        internal static QuadriModelCopyArgs SetCopyArgsSelectAll(QuadriModel sourceModel, ImExNovapointFormatAdapterBase adapter)
        {
            // Selection is off and every task type id in the source task index is added, so the
            // whole task tree is copied. No feature set is assigned here.
            var copyArgs = new QuadriModelCopyArgs();
            copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.SelectedTaskTree;
            copyArgs.MatchByName = adapter.DoMatchTasksByName();
            copyArgs.SelectedTaskIds = new Collection<int>();
            copyArgs.UseSelection = false;
            copyArgs.SelectAll = true;
            copyArgs.ImportTaskIntoFolder = false;

            foreach (QuadriTaskType info in sourceModel.TaskTree.TaskIndex.All)
            {
                copyArgs.SelectedTaskIds.Add(info.TaskTypeID);
            }
            return copyArgs;
        }

        /// <summary>
        /// Create arguments to copy features from main model to the temporary model.
        /// </summary>
        /// <returns>Return copy arguments</returns>
        internal static QuadriModelCopyArgs SetCopyArgsForTransformation(bool isQueryModel, QuadriModel sourceModel,
            Cyvovo.Novapoint.Core.Tools.FeatureQueryToolOptions queryOptions, ImExNovapointFormatAdapterBase adapter)
        {
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs();
            copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.SelectedTaskTree;
            copyArgs.MatchByName = adapter.DoMatchTasksByName();
            copyArgs.ImportTaskIntoFolder = false;
            copyArgs.SelectedTaskIds = new Collection<int>();
            // A query model copies only what its query selects; any other model copies everything.
            copyArgs.UseSelection = isQueryModel;

            if (copyArgs.UseSelection)
            {
                // The query is pointed at the source model before it runs, so the selected
                // features come from that model.
                queryOptions.CurrentModel = sourceModel;
                copyArgs.SelectAll = queryOptions.SelectionQuery.FeatureQuery.SelectAll;
                copyArgs.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);
                // Explicitly chosen task definitions take priority and are used as they are. This
                // early return leaves AttributeMergeMethod at its default instead of Overwrite.
                if (queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
                {
                    foreach (int id in queryOptions.SelectionQuery.ChoosenTaskDefinitionIds)
                    {
                        copyArgs.SelectedTaskIds.Add(id);
                    }
                    return copyArgs;
                }

                // With no chosen tasks but some selected features, task ids come from the task
                // definitions each feature belongs to. The Contains check runs lazily while ids
                // are added, so each id appears once; for example, features in tasks {7} and {7,
                // 9} give ids 7 and 9.
                if ((queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count == 0) && (copyArgs.SelectedQuadriFeatures.Count > 0))
                {
                    List<QuadriFeatureItem>  items = ImportFileTaskAndFeatureToolkit.FeatureSetToList(copyArgs.SelectedQuadriFeatures);
                    foreach (QuadriTaskDefinition type in items.Select(item => sourceModel.TaskTree.GetTaskDefinitions(item.FeatureId)).Where(tasks => (tasks != null) && (tasks.Count > 0)).SelectMany(tasks => tasks.Where(taskDef => (!copyArgs.SelectedTaskIds.Contains(taskDef.TaskTypeID)))))
                    {
                        copyArgs.SelectedTaskIds.Add(type.TaskTypeID);
                    }
                    return copyArgs;
                }
            }
            else
            {
                // Without a query, all features of the project and every task type are selected.
                copyArgs.SelectAll = true;
                copyArgs.SelectedQuadriFeatures = sourceModel.Project.GetCompleteFeatureSet();
                foreach (var info in sourceModel.TaskTree.TaskIndex.All)
                {
                    copyArgs.SelectedTaskIds.Add(info.TaskTypeID);
                }
            }

			// Overwrite is reached on the non-query path, or when a query yields neither chosen
			// tasks nor features; in that case the task id list stays empty.
			copyArgs.AttributeMergeMethod = QuadriModelCopyArgs.MergeAttributePolicy.Overwrite;

			return copyArgs;
        }

		
		/// <summary>
		/// Create arguments to copy features from main model to the temporary model.
		/// </summary>
		/// <returns>Return copy arguments</returns>
		static QuadriModelCopyArgs SetCopyArgsForMainModel(bool isQueryModel, QuadriModel sourceModel,
            Cyvovo.Novapoint.Tools.OpenFileToolOptions fileOptions, Cyvovo.Novapoint.Tools.ConvertModelToolOptions convertOptions, Cyvovo.Novapoint.Core.Tools.FeatureQueryToolOptions queryOptions, int removedTaskId, Dictionary<int, DuplicateChecker.DoubletFeatures> doubletsByType)
        {

            // Tasks are placed into the import folder only for query models whose reimport option
            // asks for it.
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs() { SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.SelectedTaskTree, ImportTaskIntoFolder = isQueryModel && fileOptions.ReaderOptions.ReImportOption.InsertSelectedTasksToImportFolder, MatchByName = fileOptions.Adapter.DoMatchTasksByName() };

            // Quadri-format imports match items by their id type; every other adapter does not.
            if (fileOptions.Adapter.IsQuadriImport())
            {
                copyArgs.MatchByTypeOfId = QuadriModelCopyArgs.MatchByTypeOfIdPolicy.Yes;
            }
            else
            {
                copyArgs.MatchByTypeOfId = QuadriModelCopyArgs.MatchByTypeOfIdPolicy.No;
            }

			bool useDbsDoublettCheck = fileOptions.Adapter.UseDbsDoubletCheck();

            // Feature copy method priority: DBS doublets (only when the adapter enables that
            // check), then ordinary doublets, then adapter feature comparison, and otherwise new
            // GUIDs. Both doublet branches keep GUIDs without augmenting during attribute merging
            // and copy only the features listed in the doublet info.
            if (useDbsDoublettCheck && (fileOptions.DbsDoubletsByType != null) && fileOptions.DbsDoubletsByType.Any())
            {
                copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.KeepGuidsDonotAugmentInAttributeMerging;
                copyArgs.FeaturesToCopy = ImportFileTaskAndFeatureToolkit.GetFeatureCopyInfoFromDbsDoublets(fileOptions.DbsDoubletsByType);
            }
            else if ((fileOptions.DoubletsByType != null) && fileOptions.DoubletsByType.Any())
            {
                copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.KeepGuidsDonotAugmentInAttributeMerging;
                copyArgs.FeaturesToCopy = ImportFileTaskAndFeatureToolkit.GetFeatureCopyInfoFromDoublets(fileOptions.DoubletsByType);
            }
			else if (fileOptions.Adapter.FeatureComparison)
			{
				copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.KeepGuidsAugmentInAttributeMerging;

				// On the query paths that return early, this is the only place the merge policy is
				// set. The full-copy path below sets the same mapping again.
				copyArgs.AttributeMergeMethod = MapAttributeMergePolicy(fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod);
            }
            else
            {
                copyArgs.SelectedFeatureCopyMethod = QuadriModelCopyArgs.CopyFeatureMethod.CreateNewGuids;
			}

			copyArgs.SelectedTaskIds = new Collection<int>();
            copyArgs.UseSelection = isQueryModel;

            if (copyArgs.UseSelection)
            {
                queryOptions.CurrentModel = sourceModel;
                copyArgs.SelectAll = queryOptions.SelectionQuery.FeatureQuery.SelectAll;
                copyArgs.SelectedQuadriFeatures = queryOptions.RunCurrentQuery(true);
                // Network elements follow the task tree when the query selects all; otherwise only
                // those belonging to the selected features are copied.
                copyArgs.NetworkElementCopyMethod = copyArgs.SelectAll ? QuadriModelCopyArgs.CopyNetworkElementMethod.SelectedTaskTree : QuadriModelCopyArgs.CopyNetworkElementMethod.SelectedFeatures;
                if (queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count > 0)
                {
                    // The task removed by CheckRemoveFileTask is filtered out. When no removal
                    // happened the id is zero, so any chosen id of zero is dropped too.
                    foreach (int id in queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Where(id => id != removedTaskId))
                    {
                        copyArgs.SelectedTaskIds.Add(id);
                    }
                    return copyArgs;
                }

                // Unlike SetCopyArgsForTransformation, the feature-based task lookup is skipped
                // when the query selects all, so that case falls through to the full copy below.
                if (!copyArgs.SelectAll && (queryOptions.SelectionQuery.ChoosenTaskDefinitionIds.Count == 0) && (copyArgs.SelectedQuadriFeatures.Count > 0))
                {
                    List<QuadriFeatureItem> items = ImportFileTaskAndFeatureToolkit.FeatureSetToList(copyArgs.SelectedQuadriFeatures);
                    foreach (QuadriTaskDefinition type in items.Select(item => sourceModel.TaskTree.GetTaskDefinitions(item.FeatureId)).Where(tasks => (tasks != null) && (tasks.Count > 0)).SelectMany(tasks => tasks.Where(taskDef => !copyArgs.SelectedTaskIds.Contains(taskDef.TaskTypeID))))
                    {
                        copyArgs.SelectedTaskIds.Add(type.TaskTypeID);
                    }
                    return copyArgs;
                }
            }

            // Fallback for non-query models and for queries that give neither chosen tasks nor
            // usable features: every feature and task type is copied, with network elements
            // following the task tree.
            copyArgs.SelectAll = true;
            copyArgs.NetworkElementCopyMethod = QuadriModelCopyArgs.CopyNetworkElementMethod.SelectedTaskTree;
            copyArgs.SelectedQuadriFeatures = sourceModel.Project.GetCompleteFeatureSet();
            foreach (var info in sourceModel.TaskTree.TaskIndex.All)
            {
                copyArgs.SelectedTaskIds.Add(info.TaskTypeID);
            }
            copyArgs.AttributeMergeMethod = MapAttributeMergePolicy(fileOptions.ReaderOptions.ReImportOption.MergeAttributeMethod);
            return copyArgs;
        }

        public static QuadriModelCopyArgs.MergeAttributePolicy MapAttributeMergePolicy(ProcessTasks.ImportProcessTaskSerializer.MergeAttributeMethod attributeMergeMethod)
        {
            // AugmentWinnerCriteria and any value not listed both map to Overwrite.
            switch (attributeMergeMethod)
            {
                case ProcessTasks.ImportProcessTaskSerializer.MergeAttributeMethod.AugmentWinnerCriteria:
                    return  QuadriModelCopyArgs.MergeAttributePolicy.Overwrite;
                case ProcessTasks.ImportProcessTaskSerializer.MergeAttributeMethod.Complimentary:
                    return QuadriModelCopyArgs.MergeAttributePolicy.Complimentary;
                case ProcessTasks.ImportProcessTaskSerializer.MergeAttributeMethod.KeepCurrentAttributes:
                    return QuadriModelCopyArgs.MergeAttributePolicy.Keep;
                default:
                    return  QuadriModelCopyArgs.MergeAttributePolicy.Overwrite;
            }
        }

        /// <summary>
        /// Create a copy of source model in the destination model
        /// </summary>
        /// <param name="sourceModel">The model to be copied from</param>
        /// <param name="destinationModel">The model to be copied to</param>
        internal static QuadriFeatureSet CopyModel(QuadriModel sourceModel, QuadriModel destinationModel, ITaskFolder parentFolder, QuadriModelCopyArgs copyArgs
            , List<int> newNetElementIds, QuadriFeatureIdList featureIdList)
        {
            // A null source or destination returns null before BeginUpdate, so the destination is
            // left untouched.
            if (sourceModel == null)
            {
                return null;
            }
            if (destinationModel == null)
            {
                return null;
            }

            QuadriFeatureSet copyFeatureSet = null;
            // The copy into the destination is bracketed by BeginUpdate and EndUpdate.
            destinationModel.BeginUpdate();
            var netElementResultIdList = new QuadriNetElementIdList();
            copyFeatureSet = destinationModel.CopyModel(sourceModel, parentFolder, newNetElementIds, copyArgs
                , featureIdList, netElementResultIdList);
            destinationModel.EndUpdate();

            return copyFeatureSet;
        }

        public static void AddToBinder(IModel model)
        {
            // The Contains check keeps a model from being added to the binder twice. Unlike
            // CreateQuadriProjectCreateArgsForAdpater, CurrentBinder is not null-checked here.
            if (!Novapoint.CurrentBinder.Models.Contains(model))
            {
                Novapoint.CurrentBinder.Models.Add(model);
            }
        }


        public static void DoCreateCopyModel(Cyvovo.Novapoint.Tools.SaveFileToolOptions saveFileOptions)
        {
            //A temporary model should only be created once
            if (saveFileOptions.ExportModel != null) { return; }

            // Because of the guard above, repeated calls reuse the first export model and do not
            // copy into it again.
            saveFileOptions.ExportModel = SaveFileHelper.CreateCopyModel(saveFileOptions);

            // The export model is filled from saveFileOptions.Model using arguments built from the
            // selected features.
            QuadriModelCopyArgs copyArgsFs = SaveFileHelper.GetCopyArgs(true, saveFileOptions.SelectedQuadriFeatures);
            saveFileOptions.ExportModel.CopyModel(saveFileOptions.Model, copyArgsFs);
        }
    }
}
