using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Checks what an import brings against the destination model's area of interest (see
    /// <see cref="AreaOfInterestEvaluator"/>).
    /// </summary>
    public static class AreaOfInterestHelper
    {
        /// <summary>
        /// The check an import left until its data was transformed into the destination's coordinate system:
        /// the features outside are marked and reported, and both lists handed back.
        /// </summary>
        public static void PerformAreaOfIntrestEvaluationDeferred(QuadriModel model, QuadriModel destinationModel,
            FeatureQueryToolOptions queryOptions, ref List<int> featuresOutside, ref List<int> netElementsOutside)
        {
            if (destinationModel == null)
            {
                return;
            }

            var evaluator = new AreaOfInterestEvaluator(model, destinationModel, destinationModel.Information.AreaOfInterest, false, true);
            if (!evaluator.IsAreaOfInterestRequired())
            {
                return;
            }

            evaluator.EvaluateAreaOfInterest(queryOptions);
            featuresOutside = evaluator.GetFeaturesOutside();
            netElementsOutside = evaluator.GetNetElementsOutside();
        }

        /// <summary>
        /// Asks the user what becomes of the objects an import has outside the destination's area of interest
        /// (<see cref="AreaOfInterestInsertValidationForm"/>): removed from the model read (the task keeps that
        /// choice), kept, or the import stopped to look at the report. True when the import stops here.
        /// </summary>
        public static bool ResumeAfterHandelingOfDirty(QuadriModel model, List<int> featuresOutside, List<int> netElementsOutside,
            List<IQuery> queries, ref OpenFileToolOptions fileOptions, ConvertModelToolOptions convertOptions,
            AssignCrsToolOptions crsOptions, EDSTaskToolOptions edsOptions)
        {
            int outside = (featuresOutside?.Count ?? 0) + (netElementsOutside?.Count ?? 0);
            if (outside == 0)
            {
                return false;
            }

            DialogResult result;
            using (var form = new AreaOfInterestInsertValidationForm(outside))
            {
                result = form.ShowDialog(ApplicationBase.Instance.MainForm);
            }
            switch (result)
            {
                case DialogResult.Yes:
                    fileOptions.RemoveFeaturesOutsideAoi = true;
                    if (featuresOutside != null && featuresOutside.Count > 0)
                    {
                        ImportFileTaskAndFeatureToolkit.RemoveFeatures(featuresOutside, model);
                    }
                    return false;
                case DialogResult.Ignore:
                    fileOptions.RemoveFeaturesOutsideAoi = false;
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The check of a re-run (no one to ask): when the destination has an area of interest and the model
        /// read lies in its coordinate system, the objects outside are reported and kept in the options; the
        /// features outside are removed from the model read when the task says so, else marked.
        /// </summary>
        public static void EvaluateAreaOfInterestSilent(QuadriModel model, QuadriModel destinationModel,
            OpenFileToolOptions fileOptions, FeatureQueryToolOptions queryOptions)
        {
            if (model == null || destinationModel == null)
            {
                return;
            }

            bool isTransformationRequired = model.Project.CRS.RequiresTransformation(destinationModel.Project.CRS);
            var evaluator = new AreaOfInterestEvaluator(model, destinationModel, destinationModel.Information.AreaOfInterest,
                isTransformationRequired, !fileOptions.RemoveFeaturesOutsideAoi);
            if (!evaluator.IsAreaOfInterestRequired() || !evaluator.CanPerformAreaOfInterest())
            {
                return;
            }

            evaluator.EvaluateAreaOfInterest(queryOptions);
            fileOptions.IsAoiEvaluated = true;
            fileOptions.FeaturesOutside = evaluator.GetFeaturesOutside();
            fileOptions.NetElementsOutside = evaluator.GetNetElementsOutside();
            if (fileOptions.RemoveFeaturesOutsideAoi && fileOptions.FeaturesOutside.Count > 0)
            {
                ImportFileTaskAndFeatureToolkit.RemoveFeatures(fileOptions.FeaturesOutside, model);
            }
        }
    }
}
