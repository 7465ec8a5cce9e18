using System.Collections.Generic;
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
