using System.Reflection;
using Cyvovo.Core.Application;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Toolkits;

// ReSharper disable RedundantOverriddenMember

namespace Cyvovo.Novapoint.Tools
{

    /// <summary>
    /// Enables CRS operations, such as assign crs and transform crs.
    /// </summary>
    public class AssignCrsTool : ToolBase
    {

        #region Constructor
        /// <summary>
        /// Creates a new instance of AssignCrsTool.
        /// </summary>
        public AssignCrsTool() : base(true, new AssignCrsToolOptions())
        {
        }
        #endregion

        /// <summary>
        /// Get Options as AssignCrsToolOptions.
        /// </summary>
        public AssignCrsToolOptions Options => (AssignCrsToolOptions)base.Options;

        /// <summary>
        /// Only logs at debug level, then runs the base behaviour.
        /// </summary>
        protected override void Enter()
        {
            ApplicationBase.GetUserLogger( MethodBase.GetCurrentMethod().DeclaringType ).Debug( "CRS sub tool entered" );
            base.Enter();
        }

        protected override void Exit()
        {
            ApplicationBase.GetUserLogger( MethodBase.GetCurrentMethod().DeclaringType ).Debug( "CRS sub tool exited" );
            base.Exit();
        }

        /// <summary>
        /// Removes model.
        /// </summary>
        /// <param name="model"></param>
        public void CleanupModel( ObjectModel model )
        {
            ((Novapoint.CurrentBinder)?.Models)?.Remove( model );
        }

        /// <summary>
        /// Switch X and Y coordinates in model.
        /// </summary>
        public void SwitchCoordinates()
        {
            // Does nothing when no model is set to switch.
            var modelToSwitch = Options.SwitchModel;
            if ( modelToSwitch == null ) { return; }
            // The model's batch update is always ended in the finally block, even if the swap
            // throws.
            modelToSwitch.BeginBatchUpdate();
            try
            { 
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Progress | ProgressFlags.Cancel | ProgressFlags.Status, progressItem =>
                {
                    var switcher = new CoordinateSwapper {ProgressItem = progressItem};
                    // The swap runs as one subprocess of 100 units on the progress item.
                    progressItem.StartSubprocess(100);
                    switcher.SwapCoordinates(modelToSwitch.Project.GetCompleteFeatureSet(), modelToSwitch.Project.GetCompleteNetElementSet());
                    progressItem.EndSubprocess();
                    return true;
                });
            }
            finally
            {
                var featureSet = modelToSwitch.Project.GetCompleteFeatureSet();
                if (featureSet.Count > 0)
                {
                    // The swapped features are marked not dirty.
                    featureSet.SetDirty(false);
                }
                modelToSwitch.EndBatchUpdate();
                // SwitchMark is set even when the swap failed or was cancelled, because it sits in
                // the finally block.
                Options.SwitchMark = true;
                Options.ZoomExtentsActiveWindow();
            }

            ApplicationBase.GetUserLogger( MethodBase.GetCurrentMethod().DeclaringType ).Info( "X and Y coordinates have been switched" );
        }

        /// <summary>
        /// Calls PerformTransformation in CrsTransformationHelper. Transforms CRS and updates project.
        /// </summary>
        /// <param name="progressItem"></param>
        /// <returns></returns>
        public bool PerformTransformation(IProgressItem progressItem)
        {
            // Delegates to CrsTransformationHelper using these options. It returns that helper's
            // result.
            return CrsTransformationHelper.PerformTransformation(Options, progressItem);
        }

        /// <summary>
        /// Creates a temporary model from the source and stores it as TransformModel of AssignCrsToolOptions.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public QuadriModel CreateTransformModelFromSource(ObjectModel model)
        {
            // Returns null for models that are not QuadriModel, and in that case TransformModel is
            // left unchanged.
            if ( !( model is QuadriModel quadriModel ) ) { return null; }
            var projectArgClone = ModelHelper.GetProjectArgsFromModel(quadriModel);

            // The temporary model reuses the source model's project arguments, and the process
            // metadata is attached before it is stored in the options.
            var transformModel = QuadriModel.CreateTemporary("Transformed Model", projectArgClone);
            var processMetaData = new ImExProcessMetaData(transformModel);
            transformModel.MetaData.Add(processMetaData);
            Options.TransformModel = transformModel;
            return transformModel;
        }
    }
}
