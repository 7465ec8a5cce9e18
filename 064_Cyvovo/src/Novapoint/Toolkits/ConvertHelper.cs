/*
 * Converts features of a source QuadriModel into a result model by running a QuadriConverter once
 * per selected conversion file. PrepareConversion picks the source model through SetSourceModel
 * and creates or reuses the result model through GetDestinationModel. DoConvert then loops over
 * the files, shrinking the remaining feature set after each converted file and collecting the
 * converted source ids in the options. ConvertModel is a separate path that converts a whole model
 * into a model built from a destination model. ConvertModelToolOptions is the shared state: its
 * Model, ResultModel, UseSelection, query and stakeout/segmentation fields are read and rewritten
 * here, so PrepareOptionsForConvert is expected to run before DoConvert or DoConvertSuccessfully.
 */
using log4net;

using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

using Cyvovo.Novapoint.Core.Toolkits;

using Cyvovo.Novapoint.Core.Tools;

using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Beldalio.ImExBeldalio;

using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Toolkits
{
    using Core.IO.FeatureConverter;
    using Core.Modeler.SpatialToNetworkFeature;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Tools;

    /// <summary>
    /// Holds only static helpers, so all state lives in the options objects passed in and in the
    /// models they reference.
    /// </summary>
    public class ConvertHelper
    {
        /// <summary>
        /// Developer log for debug traces and unexpected errors; messages meant for the user go
        /// through ApplicationBase.GetUserLogger instead.
        /// </summary>
        private static readonly ILog m_Log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Delegates creation of the receiving model to ModelHelper, passing both models and the
        /// ConvertedFeaturesModel resource string as the new model's name.
        /// </summary>
        internal static QuadriModel GetModelForConversion(
            QuadriModel sourceModel,
            QuadriModel destinationModel)
        {
            return
                ModelHelper.CreateModelFromDestWithCrsfromSource(
                    sourceModel,
                    destinationModel,
                    Resources.ConvertedFeaturesModel);
        }

        /// <summary>
        /// Returns false when any exception interrupts the conversion. Otherwise it returns true
        /// only when IsAnyConverted finds content in the result model, so a run that converts
        /// nothing also yields false.
        /// </summary>
        internal static bool ConvertModel(
            QuadriModel sourceModel,
            QuadriModel destinationModel,
            ConvertModelToolOptions convertOptions)
        {
            bool success = true;

            QuadriModel resultModel = GetModelForConversion(sourceModel, destinationModel);
            // Stored before converting so the final IsAnyConverted check reads the same model that
            // received the data.
            convertOptions.ResultModel = resultModel;

            // Tasks are imported only when AnyReadOnly reports false for the source model.
            bool importTasks = !ImportFileTaskAndFeatureToolkit.AnyReadOnly(sourceModel);
            bool matchFileTasksByName = convertOptions.Adapter.DoMatchTasksByName();
            bool toTasks = convertOptions.ImportTasksToFolder;
            string rootFolderName = convertOptions.ParallelFolderName;

            QuadriConverter converter = new QuadriConverter();
            // The temp file name is derived from the result model and handed both to the converter
            // and to every QuadriConverterArgs.
            // CreateLocationalAttributesFromSimpleGeometryTempFile derives its file name with the
            // same ImportTaskHelper call.
            string tempFile = ImportTaskHelper.SimpleGeometriesTempFileName(resultModel);
            converter.setSimpleGeometriesTempFileName(tempFile);
            try
            {
                // Both models enter batch update here and leave it in the finally block, so an
                // exception in any file still ends both batches.
                sourceModel.BeginBatchUpdate();
                resultModel.BeginBatchUpdate();
                foreach (string file in convertOptions.SelectedConversionFiles)
                {
                    int unFoundIndex = 0;
                    if (!ConversionFilesExist(convertOptions.SelectedConversionFiles, out unFoundIndex))
                    {
                        IUserLog userLog = ApplicationBase.GetUserLogger(
                            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                        // The file is reported with the ConversionFileNotFound text and is not
                        // converted; the loop then continues with the next file.
                        userLog.ErrorFormat(Resources.ConversionFileNotFound, file);
                    }
                    else
                    {
                        // HasTasksToConvert is forced on and StartWithSleep off for every file.
                        // UseSelection follows the options, which this method never changes.
                        QuadriConverterArgs convertArgs = new QuadriConverterArgs(
                            file,
                            importTasks,
                            true,
                            true,
                            tempFile,
                            matchFileTasksByName,
                            toTasks,
                            rootFolderName)
                                                              {
                                                                  HasTasksToConvert = true,
                                                                  StartWithSleep = false,
                                                                  UseSelection = convertOptions.UseSelection
                                                              };

                        m_Log.DebugFormat(
                            "Convert from '{0}' to '{1}' using file '{2}'",
                            sourceModel.Name,
                            resultModel.Name,
                            file);

                        // With a selection, only SelectedQuadriFeatures and SelectedTaskIds are
                        // converted; without one, the converter works on the whole source model.
                        if (convertOptions.UseSelection)
                        {
                            converter.Convert(
                                sourceModel,
                                convertOptions.SelectedQuadriFeatures,
                                convertOptions.SelectedTaskIds,
                                resultModel,
                                convertArgs);
                        }
                        else
                        {
                            converter.Convert(sourceModel, resultModel, convertArgs);
                        }
                    }
                }

                // Track changes in conversion file for linked files in project manager
                converter.ConvertTasksForPreviousFeatureConversion();
                // For adapters other than Quadri import, the file tasks under the result model's
                // task root are updated with the list of conversion files after all files have
                // run.
                if (!convertOptions.Adapter.IsQuadriImport())
                {
                    ITaskFolder rootFolder = resultModel.TaskRoot;
                    ImportFileTaskAndFeatureToolkit.UpdateFileTasksWithConversionFile(
                        ref rootFolder,
                        convertOptions.SelectedConversionFiles);
                }
            }
            catch (Exception exc)
            {
                // Any exception ends the whole loop, so files after the failing one are not
                // converted. The method then returns false without checking what was already
                // written.
                m_Log.ErrorFormat("Unexpected error during conversion: {0}", exc.Message);
                IUserLog userLog = ApplicationBase.GetUserLogger(
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                userLog.ErrorFormat(Resources.AllObjectsNotConverted, exc.Message);
                success = false;
            }
            finally
            {
                sourceModel.EndBatchUpdate();
                resultModel.EndBatchUpdate();
            }

            if (!success)
            {
                return false;
            }

            // Reads the model through the options, which holds the same resultModel assigned
            // above.
            return IsAnyConverted(convertOptions.ResultModel);
        }

        /// <summary>
        /// Runs the export conversion. It returns false when PrepareConversion fails, and otherwise
        /// true when the result model has content. There is no catch block, so exceptions leave
        /// through the finally block to the caller; DoConvertSuccessfully catches them.
        /// </summary>
        public static bool DoConvert(ConvertModelToolOptions convertOptions)
        {
            if (!PrepareConversion(convertOptions))
            {
                return false;
            }

            m_Log.DebugFormat("Start conversion [{0}]", convertOptions.SelectedConversionFiles.Count);

            // These are reference comparisons against the models that SetSourceModel may have
            // copied into Model. Only stakeout and segmentation count as derived; the clipped flag
            // is used only to decide disposal.
            bool isStakeoutModel = convertOptions.Model == convertOptions.StakeoutModel;
            bool isClippedModel = convertOptions.Model == convertOptions.ClippedModel;
            bool isSegmentationModel = convertOptions.Model == convertOptions.SegmentationModel;

            bool isDerivedModel = isStakeoutModel || isSegmentationModel;

            // Recomputed after PrepareConversion, which already checked it for null. With a
            // location or segmentation query, this is the complete feature set of the chosen
            // model.
            QuadriFeatureSet featuresToConvert = GetFeaturesToConvert(convertOptions);

            QuadriConverter converter = new QuadriConverter(true);
            // The first converted file gets StartWithSleep false (not true), and every later
            // converted file gets true. Skipped files do not clear this flag.
            bool performSleep = true;

            {
                try
                {
                    convertOptions.ResultModel.BeginBatchUpdate();
                    // True only for the first file that is actually converted, and cleared after
                    // it.
                    bool appendToQConvertFile = true;

                    foreach (string file in convertOptions.SelectedConversionFiles)
                    {
                        // A file is converted while features remain, or when its text contains a
                        // NetElement2FeatureTable tag. Otherwise it is only logged as skipped.
                        // Example: once every selected feature is converted, later files without
                        // that tag are skipped.
                        if (featuresToConvert.Count > 0 || CanConvertNetElement2Feature(file))
                        {
                            GiveConversionFileProcessInfo(file);

                            // DoExportTasks decides both the import flag in the args and which
                            // Convert overload runs.
                            bool importTasks = convertOptions.Adapter.DoExportTasks();

                            // ObjectCodeIndex stays null when the writer options did not implement
                            // IFieldCodeOptions, because PrepareOptionsForConvert then stores null
                            // in FieldCodeOptions. The target CRS ids come from ToCrs, which must
                            // be set.
                            QuadriConverterArgs convertArgs = new QuadriConverterArgs(
                                file,
                                isDerivedModel,
                                importTasks,
                                appendToQConvertFile)
                            {
                                ObjectCodeIndex = (convertOptions.FieldCodeOptions != null)
                                ? convertOptions.FieldCodeOptions.FieldCodeIndex
                                : null,
                                StartWithSleep = !performSleep,
                                UseSelection = convertOptions.UseSelection,
                                DesProjectedCrsCode = convertOptions.ToCrs.ProjectedCrsId,
                                DesVerticalCrsCode = convertOptions.ToCrs.VerticalCrsId
                            };

                            performSleep = false;

                            m_Log.DebugFormat(
                                "Convert from '{0}' to '{1}' using file '{2}' [StartWithSleep:{3}]",
                                convertOptions.Model.Name,
                                convertOptions.ResultModel.Name,
                                file,
                                convertArgs.StartWithSleep);

                            if (importTasks)
                            {
                                converter.Convert(
                                    convertOptions.Model,
                                    featuresToConvert,
                                    convertOptions.SelectedTaskIds,
                                    convertOptions.ResultModel,
                                    convertArgs);
                            }
                            else
                            {
                                converter.Convert(
                                    convertOptions.Model,
                                    featuresToConvert,
                                    convertOptions.ResultModel,
                                    convertArgs);
                            }

                            // UseSelection is cleared in the options themselves and stays cleared
                            // after this call. Later files work only from the reduced
                            // featuresToConvert.
                            appendToQConvertFile = false;
                            convertOptions.UseSelection = false;

                            // Removes the ids converted by this file from the remaining set.
                            // Example: remaining {1,2,3,4}, this file converts {2,4}, so the next
                            // file sees {1,3}.
                            UpdateFeaturesToConvert(
                                converter.getSourceFeaturesResultQuery(),
                                convertOptions.Model,
                                ref featuresToConvert);

                            // Accumulates every file's converted source ids into
                            // SourceFeaturesResultQuery on the options.
                            AddFeaturesToSourceResultQuery(converter.getSourceFeaturesResultQuery(), convertOptions);
                        }
                        else
                        {
                            m_Log.DebugFormat(
                                "Nothing to convert! Conversion file '{0}' skipped",
                                file);
                        }
                    }

                    // Tasks are converted once, after all files, and only when the adapter exports
                    // tasks.
                    if (convertOptions.Adapter.DoExportTasks())
                    {
                        converter.ConvertTasksForPreviousFeatureConversion();
                    }

                    // Only the first selected file is recorded in the result model's metadata,
                    // even when that file was skipped above.
                    if (convertOptions.SelectedConversionFiles != null
                        && convertOptions.SelectedConversionFiles.Count > 0)
                    {
                        string conversionFile = convertOptions.SelectedConversionFiles[0];
                        SetSelectedConversionFileToMeta(conversionFile, convertOptions);
                    }
                }
                finally
                {
                    // The batch ends even when conversion throws. Stakeout, segmentation and
                    // clipped models are left alive here, because the options still reference
                    // them.
                    convertOptions.ResultModel.EndBatchUpdate();

                    if (!isClippedModel
                        && !isDerivedModel
                        && convertOptions.Model.Category == QuadriModelCategory.Connector)
                    {
                        // Dispose the copied model. The original source model will be kept
                        convertOptions.Model.Dispose();
                    }
                }
            }

            return IsAnyConverted(convertOptions.ResultModel);
        }

        /// <summary>
        /// Returns false when there is no active QuadriModel, when Model or the feature set is
        /// null, or when no result model can be obtained. An empty but non-null feature set still
        /// passes.
        /// </summary>
        public static bool PrepareConversion(ConvertModelToolOptions convertOptions)
        {
            if (!SetSourceModel(convertOptions))
            {
                return false;
            }

            QuadriFeatureSet featuresToConvert = GetFeaturesToConvert(convertOptions);

            if (convertOptions.Model == null || featuresToConvert == null)
            {
                m_Log.Debug("Nothing to convert! skipped");
                return false;
            }

            // Initializes and creates the model where geometries will be converted!
            QuadriModel resultModel = GetDestinationModel(convertOptions);
            if (resultModel == null)
            {
                m_Log.Debug("Not possible to create destination model! skipped");
                return false;
            }

            return true;
        }

        /// <summary>
        /// With no location or segmentation query, it returns the caller's selection unchanged,
        /// which may be null or empty. Otherwise it returns the complete feature set of Model's
        /// project, or null when Model is null.
        /// </summary>
        public static QuadriFeatureSet GetFeaturesToConvert(ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.SelectedLocation == null && convertOptions.SelectedSegmentation == null)
            {
                return convertOptions.SelectedQuadriFeatures;
            }

            return convertOptions.Model?.Project.GetCompleteFeatureSet();
        }

        /// <summary>
        /// Chooses Model by precedence: location query gives StakeoutModel, segmentation query
        /// gives SegmentationModel, a non-empty selection gives the selection's model, and
        /// otherwise the active model is used. An active QuadriModel is required even when it is
        /// not the one chosen.
        /// </summary>
        private static bool SetSourceModel(ConvertModelToolOptions convertOptions)
        {
            QuadriModel currentModel = ApplicationBase.DataManager.CurrentModelSet.ActiveModel as QuadriModel;
            if (currentModel == null)
            {
                return false;
            }

            if (convertOptions.SelectedLocation != null)
            {
                // StakeoutModel may still be null here, in which case PrepareConversion stops with
                // false.
                convertOptions.Model = convertOptions.StakeoutModel;
            }
            else if (convertOptions.SelectedSegmentation != null)
            {
                convertOptions.Model = convertOptions.SegmentationModel;
            }
            else if (convertOptions.SelectedQuadriFeatures != null
                     && convertOptions.SelectedQuadriFeatures.Count > 0)
            {
                convertOptions.Model = convertOptions.SelectedQuadriFeatures.Model;
            }
            else
            {
                convertOptions.Model = currentModel;
            }

            return true;
        }

        /// <summary>
        /// Reuses an existing ResultModel and only creates one when it is null. The chosen branch
        /// depends on the location query, the adapter kind and CreateConvertedModelInToCrs, checked
        /// in that order.
        /// </summary>
        private static QuadriModel GetDestinationModel(ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.ResultModel == null)
            {
                // A stakeout export with no conversion files gets a model named from the
                // StakeOutModel resource string.
                if (convertOptions.SelectedLocation != null
                    && (convertOptions.SelectedConversionFiles == null
                        || convertOptions?.SelectedConversionFiles.Count == 0))
                {
                    string stakeOutModelName = Resources.ResourceManager.GetString("StakeOutModel");

                    convertOptions.ResultModel = ExportModelPolicies.CreateModelForExport(
                        stakeOutModelName,
                        convertOptions.Adapter,
                        null);
                }
                else if (convertOptions.Adapter.IsQuadriImport() || convertOptions.Adapter.IsCustomFormat())
                {
                    // This branch reads the first conversion file, so it requires at least one
                    // selected file.
                    ConversionFileInfo conversionFileInfo =
                        new ConversionFileInfo(convertOptions.SelectedConversionFiles[0]);
                    convertOptions.ResultModel =
                        ExportModelPolicies.CreateModelForExport(
                        convertOptions.Adapter,
                        conversionFileInfo);
                }
                else if (convertOptions.CreateConvertedModelInToCrs)
                {
                    convertOptions.ResultModel = ExportModelPolicies.CreateModelForExport(
                        convertOptions.Adapter,
                        convertOptions.ToCrs,
                        null);
                }
                else
                {
                    convertOptions.ResultModel = ExportModelPolicies.CreateModelForExport(convertOptions.Adapter);
                }
            }

            return convertOptions.ResultModel;
        }

        /// <summary>
        /// Any feature, net element or network node counts as converted content. For tasks, only an
        /// index with more than one entry counts, so a task index with a single entry alone gives
        /// false.
        /// </summary>
        internal static bool IsAnyConverted(QuadriModel model)
        {
            return model != null
                   && (model.Project.GetFeatureCount() > 0 || model.Project.GetNetElementCount() > 0
                       || model.Project.GetNetworkNodeCount() > 0 || model.TaskRoot.TaskIndex.Count > 1);
        }

        /// <summary>
        /// Stops at the first missing file and sets index to its position; index stays -1 when all
        /// files exist. Example: ["a","b"] with "b" missing gives false and index 1. An empty list
        /// gives true.
        /// </summary>
        internal static bool ConversionFilesExist(IList<string> conversionFiles, out int index)
        {
            index = -1;
            foreach (string file in conversionFiles.Where(file => !File.Exists(file)))
            {
                index = conversionFiles.IndexOf(file);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads simple geometries from the temp file named after currentModel and builds
        /// locational attributes for their features in model. Geometries are passed through the
        /// projected coordinate operation when crsOptions supplies one, and IntPtr.Zero is passed
        /// when it does not.
        /// </summary>
        internal static void CreateLocationalAttributesFromSimpleGeometryTempFile(
            bool deleteFile,
            AssignCrsToolOptions crsOptions,
            QuadriModel model,
            QuadriModel currentModel,
            MultiFeatureIdList featureIdList)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            CoordinateOperation coordOp = crsOptions?.ProjectedCoordinateOperation;
            IntPtr coordOpPtr = coordOp != null ? (IntPtr)coordOp.GetNativePtr() : IntPtr.Zero;

            QuadriConverter converter = new QuadriConverter();
            converter.setSimpleGeometriesTempFileName(ImportTaskHelper.SimpleGeometriesTempFileName(currentModel));
            List<SimpleGeometry> geometries = converter.getSimpleGeometriesFromTempFile(coordOpPtr);
            model.BeginUpdate();
            foreach (SimpleGeometry sg in geometries)
            {
                List<int> idList = sg.FeatureIds;
                Polygon2D geometry = sg.Polygon;

                foreach (int oldId in idList)
                {
                    // When featureIdList maps the id, the new id is used; a result of 0 means
                    // there is no mapping, so the old id is kept. Example: old 7 mapped to 42 uses
                    // 42, old 8 mapped to 0 stays 8.
                    int id = oldId;
                    if (featureIdList != null)
                    {
                        int newId = featureIdList.GetNewId(oldId);
                        if (newId != 0)
                        {
                            id = newId;
                        }
                    }

                    QuadriFeatureItem metaFea = model.Project.GetFeatureItemFromId(id);
                    if (metaFea == null)
                    {
                        // A feature id with no matching feature stops the whole run with this
                        // exception, and no later geometries are processed.
                        throw new NullReferenceException(
                            "Cannot find feature with id " + id + " in model " + model.Name);
                    }

                    // A fresh producer is created for every feature id, so settings and
                    // connections never carry over between features. Both close-ref-link values
                    // are set to 0 and geometry extent copying is turned off.
                    LocationalAttributeProducer attributeProducer = new LocationalAttributeProducer(model);
                    attributeProducer.GeometryEditorCopyExtentToAssociatedFeatures = false;
                    attributeProducer.DistanceRatioToCloseRefLinks = 0;
                    attributeProducer.DistanceToCloseRefLinks = 0;

                    attributeProducer.SearchDistance = 100.0f;
                    attributeProducer.MultiLineExtentRecursionDepth = 25;
                    attributeProducer.FindRouteThroughAllPoint = true;
                    attributeProducer.CreateConnection(geometry, metaFea);
                    attributeProducer.CreateLocationalAttributes();
                }
            }

            model.EndUpdate();

            // The temp file is deleted only on request and only after all geometries were
            // processed; its name is recomputed with the same call used above.
            if (deleteFile)
            {
                File.Delete(ImportTaskHelper.SimpleGeometriesTempFileName(currentModel));
            }
        }

        /// <summary>
        /// Returns true only when a conversion is still needed. That means it is not already
        /// completed with an unchanged selection, at least one conversion file is selected, and the
        /// adapter requires export conversion. SelectedConversionFiles must not be null.
        /// </summary>
        public static bool DoConversion(
            SaveFileToolOptions saveFileOptions,
            ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.ConversionCompleted && !saveFileOptions.IsSelectionChanged)
            {
                return false;
            }

            if (convertOptions.SelectedConversionFiles.Count == 0)
            {
                return false;
            }

            if (!saveFileOptions.SelectedAdapter.IsExportConversionRequired())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wraps DoConvert, logging any exception and treating it as failure. The ref parameters
        /// are not reassigned; only their properties change, and only after a successful
        /// conversion.
        /// </summary>
        public static bool DoConvertSuccessfully(
            ref SaveFileToolOptions saveFileOptions,
            ref ConvertModelToolOptions convertOptions)
        {
            bool converted = false;

            try
            {
                converted = DoConvert(convertOptions);
            }
            catch (Exception x)
            {
                m_Log.Error(x);
            }

            if (!converted)
            {
                return false;
            }

            // Marks the conversion as done, which lets DoConversion skip a rerun while the
            // selection stays unchanged.
            convertOptions.ConversionCompleted = true;
            saveFileOptions.ExportModel = convertOptions.ResultModel;
            // The user's original selection is replaced by every feature of the converted model,
            // so the export writes everything that was converted.
            saveFileOptions.SelectedQuadriFeatures = saveFileOptions.ExportModel.Project.GetCompleteFeatureSet();

            if (!saveFileOptions.SelectedAdapter.DoExportTasks())
            {
                return true; // Early return
            }

            // A new list is built from every task type in the export model, replacing the earlier
            // task selection instead of editing it.
            saveFileOptions.SelectedTaskIds = new List<int>();
            foreach (QuadriTaskType task in saveFileOptions.ExportModel.TaskTree.TaskIndex.All)
            {
                saveFileOptions.SelectedTaskIds.Add(task.TaskTypeID);
            }

            return true;
        }

        /// <summary>
        /// Copies the selection, target CRS and writer options from the save options, then builds
        /// stakeout and segmentation models when those are requested and not built yet.
        /// UseSelection is only ever turned on here, never off.
        /// </summary>
        public static void PrepareOptionsForConvert(
            SaveFileToolOptions saveFileOptions,
            FeatureQueryToolOptions featureQueryOptions,
            FeatureQueryToolOptions segmentationQueryOptions,
            ref ConvertModelToolOptions convertOptions)
        {
            bool doSegmentation =
                segmentationQueryOptions.FeatureCount > 0;

            convertOptions.SelectedQuadriFeatures = saveFileOptions.SelectedQuadriFeatures;
            convertOptions.SelectedTaskIds = saveFileOptions.SelectedTaskIds;
            convertOptions.ToCrs = saveFileOptions.ToCrs;

            if (convertOptions.SelectedQuadriFeatures?.Count > 0 || convertOptions.SelectedTaskIds?.Count > 0)
            {
                convertOptions.UseSelection = true;
            }

            convertOptions.FieldCodeOptions = saveFileOptions.WriterOptions as IFieldCodeOptions;

            // A finished conversion whose selection has not changed has its models cleaned up
            // before a new run.
            if (convertOptions.ConversionCompleted && !saveFileOptions.IsSelectionChanged)
            {
                convertOptions.CleanupModels();
            }

            // At this point Model still holds whatever the options held before, because
            // SetSourceModel only runs later inside PrepareConversion.
            if (saveFileOptions.IsStakeout && convertOptions.StakeoutModel == null)
            {
                convertOptions.SelectedLocation = featureQueryOptions.SelectionQuery;
                GetStakeOutModel(ref convertOptions);
            }

            // Segmentation is requested only when the segmentation query options report at least
            // one feature.
            if (doSegmentation && convertOptions.SegmentationModel == null)
            {
                convertOptions.SelectedSegmentation = segmentationQueryOptions.SelectionQuery;
                GetSegmentationModel(ref convertOptions);
            }
        }

        /// <summary>
        /// Creates a temporary stakeout model, or clears all features from the existing one, and
        /// fills it through StakeOutHelper. It returns false when no feature was found, leaving
        /// options.StakeoutModel unchanged; a newly created model is then neither stored nor
        /// registered.
        /// </summary>
        public static bool GetStakeOutModel(ref ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.SelectedLocation == null)
            {
                return false;
            }

            QuadriModel model = convertOptions.Model;
            string stakeOutModelName = Resources.StakeOutModel;
            QuadriModel stakeoutModel = convertOptions.StakeoutModel;

            if (stakeoutModel == null)
            {
                // Project arguments are taken from options.Model, so the new model is built with
                // the settings of the current source model.
                QuadriProjectCreateArgs projectCreateArgs = ModelHelper.GetProjectArgsFromModel(model);
                stakeoutModel = QuadriModel.CreateTemporary(stakeOutModelName, projectCreateArgs);
                stakeoutModel.BeginUpdate();
            }
            else
            {
                stakeoutModel.BeginUpdate();

                QuadriFeatureSet oldFeatures = stakeoutModel.Project.GetCompleteFeatureSet();
                oldFeatures.DeleteFeatures();
            }

            QuadriFeatureSet set = stakeoutModel.Project.GetEmptyFeatureSet();
            StakeOutHelper.GetAllFeatureInNetwork(set, convertOptions);

            // The update bracket ends before the empty check, so it is closed on both outcomes.
            stakeoutModel.EndUpdate();

            if (set == null || set.Count == 0)
            {
                return false;
            }

            // On success the model gets process metadata, which SetSelectedConversionFileToMeta
            // later looks up on the result model.
            ImExProcessMetaData metaData = new ImExProcessMetaData(stakeoutModel);
            stakeoutModel.MetaData.Add(metaData);

            convertOptions.StakeoutModel = stakeoutModel;

            // The Contains check keeps a reused model from being added to the current model set
            // twice.
            if (!ApplicationBase.DataManager.CurrentModelSet.Models.Contains(stakeoutModel))
            {
                ApplicationBase.DataManager.CurrentModelSet.Models.Add(stakeoutModel);
            }

            return true;
        }

        /// <summary>
        /// Follows the same pattern as GetStakeOutModel, but also returns false when Model is null.
        /// The try/finally closes the update even when no features are found.
        /// </summary>
        public static bool GetSegmentationModel(ref ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.SelectedSegmentation == null)
            {
                return false;
            }

            QuadriModel model = convertOptions.Model;

            if (model == null)
            {
                return false;
            }

            QuadriModel segmentationModelToEdit = convertOptions.SegmentationModel;

            try
            {
                if (segmentationModelToEdit == null)
                {
                    QuadriProjectCreateArgs projectCreateArgs = ModelHelper.GetProjectArgsFromModel(model);

                    segmentationModelToEdit = QuadriModel.CreateTemporary(
                        Resources.SegmentationModel,
                        projectCreateArgs);
                    segmentationModelToEdit.BeginUpdate();
                }
                else
                {
                    segmentationModelToEdit.BeginUpdate();

                    QuadriFeatureSet oldFeatures = segmentationModelToEdit.Project.GetCompleteFeatureSet();
                    oldFeatures.DeleteFeatures();
                }

                QuadriFeatureSet set = segmentationModelToEdit.Project.GetEmptyFeatureSet();
                SegmentationHelper.GetAllFeatureInNetwork(set, convertOptions);

                if (set == null || set.Count == 0)
                {
                    return false;
                }
            }
            finally
            {
                segmentationModelToEdit.EndUpdate();
            }

            ImExProcessMetaData metaData = new ImExProcessMetaData(segmentationModelToEdit);
            segmentationModelToEdit.MetaData.Add(metaData);

            convertOptions.SegmentationModel = segmentationModelToEdit;

            if (!ApplicationBase.DataManager.CurrentModelSet.Models.Contains(segmentationModelToEdit))
            {
                ApplicationBase.DataManager.CurrentModelSet.Models.Add(segmentationModelToEdit);
            }

            return true;
        }

        /// <summary>
        /// Scans the file line by line as plain text and returns true at the first line containing
        /// the literal tag. Otherwise it reads to the end and returns false. Opening a missing file
        /// throws.
        /// </summary>
        public static bool CanConvertNetElement2Feature(string file)
        {
            using (StreamReader n2fFile = new StreamReader(file))
            {
                while (!n2fFile.EndOfStream)
                {
                    string s = n2fFile.ReadLine();
                    if (s.Contains(@"<NetElement2FeatureTable>"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds featuresToConvert as the ids still unconverted, running a query with SelectAll
        /// off against the source model. Only the listed instances are returned, and the caller's
        /// reference is replaced.
        /// </summary>
        public static void UpdateFeaturesToConvert(
            QuadriFeatureQuery convertedFeaturesQuery,
            QuadriModel sourceModel,
            ref QuadriFeatureSet featuresToConvert)
        {
            List<int> convertedFeatureIds = convertedFeaturesQuery.GetFeatureInstances();
            List<int> featureInstances = featuresToConvert.GetFeaturesIdList();

            featureInstances.RemoveAll(item => convertedFeatureIds.Contains(item));
            QuadriFeatureQuery featuresToConvertQuery = new QuadriFeatureQuery();
            featuresToConvertQuery.SetFeatureInstances(featureInstances);
            featuresToConvertQuery.SelectAll = false;

            featuresToConvert =
                (QuadriFeatureSet)sourceModel.RunQueryInMemory(featuresToConvertQuery);
        }

        /// <summary>
        /// The first call stores the converter's query object itself. Later calls build a new query
        /// from the stored ids followed by the new ones, with duplicates kept. Example: {1,2} then
        /// {2,3} gives {1,2,2,3}.
        /// </summary>
        public static void AddFeaturesToSourceResultQuery(
            QuadriFeatureQuery convertedFeaturesQuery,
            ConvertModelToolOptions convertOptions)
        {
            if (convertOptions.SourceFeaturesResultQuery == null)
            {
                convertOptions.SourceFeaturesResultQuery = convertedFeaturesQuery;
                return;
            }

            List<int> resultQueryIds =
                convertOptions.SourceFeaturesResultQuery.GetFeatureInstances();
            List<int> appendList = convertedFeaturesQuery.GetFeatureInstances();

            resultQueryIds.AddRange(appendList);
            QuadriFeatureQuery newQuery = new QuadriFeatureQuery();
            newQuery.SetFeatureInstances(resultQueryIds);
            newQuery.SelectAll = false;

            convertOptions.SourceFeaturesResultQuery = newQuery;
        }

        /// <summary>
        /// Returns true when the adapter needs no conversion or at least one conversion file is
        /// selected. Otherwise it reports NoConversionRuleSelected to the user and returns false.
        /// </summary>
        public static bool DoesHaveConversionRules(
            SaveFileToolOptions saveFileOptions,
            ConvertModelToolOptions convertOptions)
        {
            if (!saveFileOptions.SelectedAdapter.IsExportConversionRequired())
            {
                return true;
            }
            if (convertOptions.SelectedConversionFiles.Count != 0)
            {
                return true;
            }

            IUserLog userLog = ApplicationBase.GetUserLogger(
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

            userLog.ErrorFormat(Resources.NoConversionRuleSelected);
            return false;
        }

        /// <summary>
        /// Does nothing when the result model carries no ImExProcessMetaData, for example one
        /// created by the export policies without it.
        /// </summary>
        protected static void SetSelectedConversionFileToMeta(
            string conversionFile,
            ConvertModelToolOptions convertOptions)
        {
            if (!(convertOptions.ResultModel.MetaData.FindOfType(typeof(ImExProcessMetaData))
                      is ImExProcessMetaData metaData))
            {
                return; // Early return
            }

            metaData.SelectedConversionFile = conversionFile;
        }

        /// <summary>
        /// The check is case-insensitive because the path is upper-cased first, and it matches
        /// SOSI_STANDARD anywhere in the full path, including folder names.
        /// </summary>
        public static void GiveConversionFileProcessInfo(string conversionFile)
        {
            if (conversionFile.ToUpper().Contains("SOSI_STANDARD"))
            {
                ApplicationBase.GetUserLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)
                    .Info(Resources.UsingStandardSosiConversionFile);
            }
            else
            {
                ApplicationBase.GetUserLogger(
                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)
                    .Info($"{Resources.UsingConversionFile}: {conversionFile}");
            }
        }
    }
}
