/*
 * Transforms Quadri models from their project coordinate reference system to a target one. It
 * works either on a new copy of a source model or on an export copy made before saving.
 * DoTransform and DoTransformSuccessfully each build a copy model and hand it to a
 * PerformTransformation overload through the options object's TransformModel. They run that
 * overload inside a progress dialog. Each overload looks up coordinate operations from the model's
 * CRS to the options' ToCrs and applies the first one found inside a batch update. The outcome is
 * recorded in flags on the options object, which callers read afterwards.
 */
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvovo.Core.Log;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using System.Reflection;

namespace Cyvovo.Novapoint.Toolkits
{
    public class CrsTransformationHelper
    {
        /// <summary>
        /// Developer log for exception details; each method also gets a separate user-facing log.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Creates the target model from the source model, named with the TransformedModel resource
        /// string; DoTransform copies the source contents into it afterwards.
        /// </summary>
        internal static QuadriModel GetModelForTransformation(QuadriModel sourceModel)
        {
            return ModelHelper.CreateModelFromSource(sourceModel, Resources.TransformedModel);
        }

        /// <summary>
        /// Makes the destination model's project CRS the transformation target.
        /// </summary>
        internal static void SetOptionsFromModel(QuadriModel destinationModel, ref AssignCrsToolOptions crsOptions)
        {
            crsOptions.ToCrs = destinationModel.Project.CRS;
        }


        /// <summary>
        /// Copies the source model, or what the query options select when isQueryModel is set, into
        /// a new model and transforms that copy. The transformation acts on the copy through
        /// crsOptions.TransformModel. This method returns nothing, so the result can only be read
        /// from the flags PerformTransformation sets on crsOptions.
        /// </summary>
        internal static void DoTransform(bool isQueryModel, QuadriModel sourceModel, ImExNovapointFormatAdapterBase adapter, AssignCrsToolOptions crsOptions, FeatureQueryToolOptions queryOptions)
        {
            var model = CrsTransformationHelper.GetModelForTransformation(sourceModel);
            // PerformTransformation reads the model to transform from here, so this must be set
            // before the progress run starts.
            crsOptions.TransformModel = model;
            var copyArgs = ModelHelper.SetCopyArgsForTransformation(isQueryModel, sourceModel, queryOptions, adapter);
            // idMap and orphanFeatures are passed to CopyModel and not read again in this method.
            var idMap = new List<int>();
            var orphanFeatures = new QuadriFeatureIdList();
            ModelHelper.CopyModel(sourceModel, model, model.TaskRoot, copyArgs, idMap, orphanFeatures);

            // Outer batch update spanning the whole dialog run. PerformTransformation opens and
            // closes its own batch update on the same model inside it, and the finally below
            // closes this one even if the dialog throws.
            model.BeginBatchUpdate();

            try
            {
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ProgressBar
                    | ProgressFlags.CloseableDialog
                    | ProgressFlags.CancelableDialog,
                    delegate (IProgressItem progressItem)
                    {
                        // Reserves 100 sub-steps on the progress bar around the transformation;
                        // PerformTransformation itself only sets the message text.
                        progressItem.StartSubprocess(100);
                        CrsTransformationHelper.PerformTransformation(crsOptions, progressItem);
                        progressItem.EndSubprocess();
                        return true;
                    });
            }
            finally
            {
                model.EndBatchUpdate();
            }
        }

        /// <summary>
        /// Builds copy arguments that select every task type in the source model and, through
        /// SelectAll, features outside tasks too. They use the MoveToRoot task copy method and
        /// ignore any current selection.
        /// </summary>
        internal static QuadriModelCopyArgs SetCopyArgs(QuadriModel sourceModel, ImExNovapointFormatAdapterBase adapter)
        {
            QuadriModelCopyArgs copyArgs = new QuadriModelCopyArgs();
            copyArgs.SelectedTaskCopyMethod = QuadriModelCopyArgs.CopyTaskMethod.MoveToRoot;
            // Whether tasks are matched by name is left to the format adapter.
            copyArgs.MatchByName = adapter.DoMatchTasksByName();
            copyArgs.SelectedTaskIds = new Collection<int>();
            copyArgs.UseSelection = false;
            copyArgs.SelectAll = true;  // To include non-task features

            // Add all tasks from file to special list
            foreach (QuadriTaskType taskDef in sourceModel.TaskTree.TaskIndex.All)
                copyArgs.SelectedTaskIds.Add(taskDef.TaskTypeID);

            return copyArgs;
        }

        /// <summary>
        /// Performs the Crs transformation.
        /// </summary>
        /// <returns>True if successful.</returns>
        internal static bool PerformTransformation(AssignCrsToolOptions options, IProgressItem progressItem)
        {
            // Returns false with TransformationFailed set when there is no model, when no
            // coordinate operation links the two CRSs, when the operation reports failure, or when
            // an exception occurs. IsChanged and TransformationCompleted are only set on success.
            CoordinateOperationsManager coListManager = CoordinateOperationsManager.Instance();
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            if (options.TransformModel == null)
            {
                options.TransformationFailed = true;
                return false;
            }

            // Find the appropriate transformation
            CoordinateSystemID fromCRS = options.TransformModel.Project.CRS;
            ICrsData toCRS = options.ToCrs;
            // Only the first operation in the returned list is used below. An empty list means the
            // two CRSs cannot be linked and is reported as a fatal user log entry.
            List<CoordinateOperation> listCoordOp = coListManager.FindCoordinateOperations(fromCRS, toCRS);
            if (listCoordOp.Count == 0)
            {
                log.FatalFormat(Resources.NoSuitableTransformation, fromCRS, toCRS);
                options.TransformationFailed = true;
                return false;
            }

            // The same text goes to the progress dialog and to the user log.
            String message = String.Format(Resources.CoordinateOperationStarted, fromCRS, toCRS);
            progressItem.SetMessage(message);
            log.Info(message);

            try
            {
                // The finally ends this batch update on every later path, including the early
                // return when the operation fails.
                options.TransformModel.BeginBatchUpdate();

                // Get the model
                QuadriModel model = options.TransformModel;

                // Do transformation.
                if (model.Project.TryCoordinateOperation(listCoordOp[0]) > 0)
                {
                    // A positive result from TryCoordinateOperation is treated as failure; zero or
                    // a negative value counts as success.
                    options.TransformationFailed = true;
                    log.Error(Resources.TransformationFailed);
                    return false;
                }
                else
                {
                    // Records which operation was applied so callers can read it from the options.
                    options.ProjectedCoordinateOperation = listCoordOp[0];
                }

                // Clear dirty/modified
                QuadriFeatureSet set = model.Project.GetCompleteFeatureSet();
                // Marks every feature of the transformed model as not dirty; an empty set is
                // skipped.
                if (set.Count > 0)
                    set.SetDirty(false);
            }
            catch (Exception ex)
            {
                // The exception goes to both the developer log and the user log; the finally still
                // ends the batch update.
                m_Log.Error("Exception in PerformTransformation", ex);
                log.Error(Resources.TransformationFailed, ex);
                options.TransformationFailed = true;
                return false;
            }
            finally
            {
                options.TransformModel.EndBatchUpdate();
            }

            // Success resets IsChanged and clears any earlier failure flag, so a repeated
            // transformation that succeeds no longer reads as failed.
            options.IsChanged = false;
            options.TransformationCompleted = true;
            options.TransformationFailed = false;

            log.Info(Resources.CoordinateOperationEnded);

            return true;
        }

        /// <summary>
        /// Performs the Crs transformation.
        /// </summary>
        /// <returns>True if successful.</returns>
        public static bool PerformTransformation(ref Cyvovo.Novapoint.Tools.SetCrsToolOptions crsOptions, IProgressItem progressItem)
        {
            // Find the appropriate transformation
            CoordinateOperationsManager coListManager = CoordinateOperationsManager.Instance();
            // Overload for SetCrsToolOptions, called from DoTransformSuccessfully. It reports
            // failure only through its return value, except that an exception also clears
            // TransformationCompleted and TransformModel.
            QuadriModel model = crsOptions.TransformModel;
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            CoordinateSystemID fromCRS = model.Project.CRS;
            ICrsData toCRS = crsOptions.ToCrs;
            List<CoordinateOperation> listCoordOp = coListManager.FindCoordinateOperations(fromCRS, toCRS);
            if (listCoordOp.Count == 0)
            {
                log.FatalFormat(Resources.NoSuitableTransformation, fromCRS, toCRS);
                return false;
            }

            String message = String.Format(Resources.CoordinateOperationStarted, fromCRS, toCRS);
            log.InfoFormat(message);

            try
            {
                // The finally ends this batch update on every path, including the early return
                // when TryCoordinateOperation reports failure.
                model.BeginBatchUpdate();

                // Do transformation.
                if (model.Project.TryCoordinateOperation(listCoordOp[0]) > 0)
                {
                    return false;
                }
                else
                {
                    // Only the compound CRS id is copied from the target here; no other member of
                    // the project CRS is assigned.
                    model.Project.CRS.CompoundCrsId = crsOptions.ToCrs.CompoundCrsId;
                }
            }
            catch (Exception ex)
            {
                crsOptions.TransformationCompleted = false;
                log.Error(Resources.TransformationFailed);
                log.Warn(Resources.ImportAborted);
                // DoTransformSuccessfully copies TransformModel into saveFileOptions.ExportModel,
                // so after an exception the export model becomes null.
                crsOptions.TransformModel = null;
                m_Log.WarnFormat("Exception! Transformation failed - {0}", ex.Message);
                return false;
            }
            finally
            {
                model.EndBatchUpdate();
            }

            crsOptions.TransformModel = model;
            crsOptions.TransformationCompleted = true;

            log.Info(Resources.CoordinateOperationEnded);

            return true;
        }

        /// <summary>
        /// Records the model's project CRS as the source CRS in the open-file options.
        /// </summary>
        internal static void SetCrsSourceInfoFromModel(QuadriModel model, ref OpenFileToolOptions options)
        {
            options.FromCrs = model.Project.CRS;
        }

        /// <summary>
        /// Makes sure the model about to be saved is in the target CRS. It returns true without
        /// transforming when no transformation is needed, when one has already completed, or when a
        /// required export conversion has not run yet. It returns false when the export copy cannot
        /// be created or the progress run reports failure.
        /// </summary>
        public static bool DoTransformSuccessfully(ConvertModelToolOptions convertOptions, SetCrsToolOptions crsOptions, ref SaveFileToolOptions saveFileOptions)
        {
            if (!crsOptions.IsTransformationNeeded(saveFileOptions.GetCurrentModel())
                || crsOptions.TransformationCompleted)
                return true;

            // Example: the adapter requires conversion and ConversionCompleted is false. True is
            // returned and TransformationCompleted stays false, so a later call made after the
            // conversion will transform.
            if (!convertOptions.ConversionCompleted && saveFileOptions.SelectedAdapter.IsExportConversionRequired())
                return true;

            // Creates the export copy in saveFileOptions.ExportModel. The transformation works on
            // that copy, not on the current model.
            ModelHelper.DoCreateCopyModel(saveFileOptions);
            if (saveFileOptions.ExportModel == null)
                return false;

            crsOptions.TransformModel = saveFileOptions.ExportModel;
            bool transformationSuccess = ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.ProgressBar
                | ProgressFlags.CancelableDialog | ProgressFlags.AutoCloseDialog,
                delegate (IProgressItem progressItem)
                {
                    progressItem.StartSubprocess(100);
                    CrsTransformationHelper.PerformTransformation(ref crsOptions, progressItem);
                    progressItem.EndSubprocess();
                    return true;
                });

            crsOptions.TransformationCompleted = transformationSuccess;
            saveFileOptions.IsCrsChanged = false;
            // ExportModel is replaced by whatever PerformTransformation left in TransformModel,
            // which is null after an exception.
            saveFileOptions.ExportModel = crsOptions.TransformModel;
            saveFileOptions.UpdateSelectionToSelectAll();
            if (!transformationSuccess)
                return false;

            // Only a successful result is added to the binder.
            ModelHelper.AddToBinder(saveFileOptions.ExportModel);
            return true;
        }
    }
}
