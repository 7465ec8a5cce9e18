/*
 * Provides a tool over the current selection that swaps X and Y coordinates of the selected
 * features, and one that runs a coordinate system transformation through CrsTransformationHelper.
 * The swap groups the selected feature ids by model and holds each model in a batch update while a
 * cancellable progress task swaps model by model. PerformTransformation copies the helper's
 * results back into this tool's options.
 */
using System.Collections.Generic;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;
using Cyvovo.Novapoint.Toolkits;
using log4net;

namespace Cyvovo.Novapoint.Tools
{
    public class SetCrsTool : ToolBase
    {
        static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public SetCrsTool() : base(true, new SetCrsToolOptions())
        {
        }
        public SetCrsToolOptions Options
        {
            get
            {
                return (SetCrsToolOptions)base.Options;
            }
        }
        protected override void Enter()
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Debug("SetCrsTool entered");
            base.Enter();
        }
        protected override void Exit()
        {
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Debug("SetCrsTool exited");

            base.Exit();
        }
       
        /// <summary>
        /// Removes the model from the current binder's models; a null model or a missing binder
        /// does nothing.
        /// </summary>
        public void CleanupModel(ObjectModel model)
        {
            if (model != null)
            {
               Novapoint.CurrentBinder?.Models.Remove(model);
            }
        }
        /// <summary>
        /// Groups the ids of selected features by their model. Selection items that are not
        /// features are skipped, and every list in the result holds at least one id.
        /// </summary>
        Dictionary<QuadriModel, List<int>> GetSelectedModels()
        {
            Dictionary<QuadriModel, List<int>> models = new Dictionary<QuadriModel, List<int>>();

            foreach (SelectedItemBase item in SelectManager.Instance.CurrentSelection)
            {
                QuadriFeatureItem selected = item.ObjectItem as QuadriFeatureItem;
                if (selected != null)
                {
                    QuadriModel model = selected.Model;
                    if (!models.ContainsKey(model))
                    {
                        models.Add(model, new List<int>());
                    }
                    models[model].Add(selected.FeatureId);


                }
            }
            return models;
        }
        public void SwitchCoordinates()
        {
            var models = GetSelectedModels();

            // With nothing selected, no batch is opened and no progress or log entry is produced.
            if (models.Count == 0)
            {
                return;
            }
            int maxProgress = 0;
            foreach (QuadriModel model in models.Keys)
            {
                model.BeginBatchUpdate();
                maxProgress += models[model].Count;
            }
            try
            {
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.CanBeCancelled | ProgressFlags.IsRestartable | ProgressFlags.CanWorkInBackground, delegate (IProgressItem progressItem)
                    {
                        int currentProgress = 0;
                        CoordinateSwapper coordinateSwapper = new CoordinateSwapper();
                        coordinateSwapper.ProgressItem = progressItem;
                        foreach (QuadriModel featureLayer in models.Keys)
                        {
                            currentProgress += models[featureLayer].Count;
                            // Progress is the cumulative share of feature ids. Example: models
                            // with 30 and 70 ids give maxProgress 100, so the subprocesses end at
                            // 30 and at 100. maxProgress is never zero here, since each model has
                            // at least one id.
                            progressItem.StartSubprocess((100 * currentProgress) / maxProgress);
                            coordinateSwapper.SwapCoordinates(featureLayer.Project.GetCompleteFeatureSet(), models[featureLayer]);
                            progressItem.EndSubprocess();
                        }

                        return true;
                    });
            }
            finally
            {
                foreach (QuadriModel model in models.Keys)
                {
                    model.EndBatchUpdate();
                }
            }
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Info("X and Y coordinates have been switched");
        }
        /// <summary>
        /// Options has no setter, so the helper works on a local reference passed by ref.
        /// TransformModel and TransformationCompleted are then copied back into the tool's own
        /// options, covering the case where the helper replaced the object.
        /// </summary>
        public bool PerformTransformation(IProgressItem progressItem)
        { 
            var opt = Options;
            var ret = CrsTransformationHelper.PerformTransformation(ref opt, progressItem);
            Options.TransformModel = opt.TransformModel;
            Options.TransformationCompleted = opt.TransformationCompleted;
            return ret;
        }
    }
}
