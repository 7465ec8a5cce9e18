/*
 * Wraps the copying of features into a destination model with one step before the copy and one
 * after it. Three variants share the abstract base and its PrePostCopyProperties struct. The
 * dbs-doublet variant compares feature ids before and after the copy. The generic-doublet variant
 * resolves which features to remove, merge and terminate. The variant without doublets only tidies
 * the task structure. Each post step ends by handing result features and removed ids to the import
 * policy's task update policy, and the doublet variants need PreCopyProcess to run first because
 * it fills FeaturesToRemove.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvovo.Novapoint.Tools;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.DoubletChecker;
using DoubletHelper = Cyvovo.Novapoint.Toolkits.GenericDoubletHelper;

namespace Cyvovo.Novapoint.Toolkits
{
    using Novapoint = Cyvovo.Novapoint;
    #region CopyProcessing

    /// <summary>
    /// Each constructor sets FileOptions and clears IsSingleTask, and each subclass also sets
    /// ImportPolicy. The properties are a struct held in a public field, so assignments through
    /// PrePostCopyProperties.X change this instance's copy in place.
    /// </summary>
    public abstract class CopyProcessing {

        /// <summary>
        /// Properties needed in the pre/post-copy processing
        /// </summary>
        public PrePostCopyProperties PrePostCopyProperties = new PrePostCopyProperties();

        /// <summary>
        /// Every implementation shown returns true.
        /// </summary>
        public abstract bool PreCopyProcess();
        public abstract void PostCopyProcess();

        protected CopyProcessing(OpenFileToolOptions fileOptions) {
            PrePostCopyProperties.FileOptions = fileOptions;
            PrePostCopyProperties.IsSingleTask = false;
        }
    }

    public class CopyProcessDbsDoublets : CopyProcessing {

        private List<int> _preCopyFeatures = new List<int>();

        public CopyProcessDbsDoublets(OpenFileToolOptions fileOptions, ImportPolicy importPolicy) : base(fileOptions) {
            PrePostCopyProperties.ImportPolicy = importPolicy;
        }

        /// <summary>
        /// Removal targets come from the doublet register grouped by type.
        /// </summary>
        public override bool PreCopyProcess() {
            List<int> featuresToRemove = DoubletHelper.GetDbsFeaturesToRemove(DoubletRegister.Register.DoubletsByType);
            PrePostCopyProperties.FeaturesToRemove = featuresToRemove;
            // Snapshot of destination ids taken before the copy. UpdateResultFeatures compares
            // against it to find what the copy added.
            _preCopyFeatures = PrePostCopyProperties.FileOptions.DestinationModel.Project.GetCompleteFeatureSet().GetFeaturesIdList();
            return true;
        }

        public override void PostCopyProcess() {
            // FeaturesToRemove is only assigned in PreCopyProcess, so that step must have run or
            // this list is null.
            if (PrePostCopyProperties.FeaturesToRemove.Count != 0) {
                ImportFileTaskAndFeatureToolkit.RemoveFeatures(PrePostCopyProperties.FeaturesToRemove, PrePostCopyProperties.FileOptions.DestinationModel);
            }

            // ResultFeatures must be refreshed here, before it is packed into the task update
            // properties.
            UpdateResultFeatures();
            
            var taskUpdateProps = new TaskCreatorHelper.TaskUpdateProperties(PrePostCopyProperties.ResultFeatures, PrePostCopyProperties.ResultNetElementIds, PrePostCopyProperties.FeaturesToRemove, new List<int>(), PrePostCopyProperties.IsSingleTask);
            PrePostCopyProperties.ImportPolicy.TaskUpdatePolicy.UpdateTasks(PrePostCopyProperties.TaskDefinition, ref PrePostCopyProperties.FileOptions, taskUpdateProps);

            DoubletHelper.PostProcessDbsDoublets(PrePostCopyProperties.FileOptions);
        }

        public void UpdateResultFeatures() {
            List<int> destinationFeatures = PrePostCopyProperties.FileOptions.DestinationModel.Project.GetCompleteFeatureSet().GetFeaturesIdList();
            // Set difference of the ids after and before the copy: before {1,2,3} and after
            // {1,2,3,4,5} gives added {4,5}.
            List<int> addedFeatures = destinationFeatures.Except(_preCopyFeatures).ToList();
            
            // filtering of destination features that remains after removed features are removed
            List<int> resultCopiedTaskFeatureInstances = new List<int>();

            // With no previous execution, or an empty one, the list stays empty and only newly
            // added features are kept.
            if (PreviousTaskExecution.Instance?.FeatureInstances != null && PreviousTaskExecution.Instance.FeatureInstances.Any()) {
                resultCopiedTaskFeatureInstances = PreviousTaskExecution.Instance.FeatureInstances;
            }

            // Previous instances {2,3,7} minus removed {3} leaves {2,7}. Adding {4,5} gives result
            // ids {2,7,4,5}.
            IEnumerable<int> remainingDestinationFeatures = resultCopiedTaskFeatureInstances.Except(PrePostCopyProperties.FeaturesToRemove);
            IEnumerable<int> resultFeatures = remainingDestinationFeatures.Concat(addedFeatures);

            QuadriFeatureQuery query = new QuadriFeatureQuery();
            query.SetFeatureInstances(resultFeatures);
            query.SelectAll = false;
            // The explicit cast throws if the query result is not a QuadriFeatureSet.
            PrePostCopyProperties.ResultFeatures = (Novapoint.Core.QuadriFeatureSet)PrePostCopyProperties.FileOptions.DestinationModel.RunQueryInMemory(query);
        }
    }

    public class CopyProcessGenericDoublets : CopyProcessing {

        public CopyProcessGenericDoublets(OpenFileToolOptions fileOptions, ImportPolicy importPolicy) : base(fileOptions) {
            PrePostCopyProperties.ImportPolicy = importPolicy;
        }

        public override bool PreCopyProcess() {
            List<int> featuresToRemove = GenericDoubletHelper.GetFeaturesToBeRemovedFromDoublets();
            var featuresToMergeList = GenericDoubletHelper.GetFeaturesToBeMergedFromDoublets();

            // check so that features that are merged are not also marked for removal
            var featuresToMergeInto = featuresToMergeList.Select(item => item.Value).Distinct();
            // Each merge pair's Value is the feature merged into. With removals {5,8} and pairs
            // (3,8),(4,8), the target 8 is dropped and only 5 is removed.
            featuresToRemove.RemoveAll(item => featuresToMergeInto.Contains(item));

	        PrePostCopyProperties.FeaturesToRemove = featuresToRemove;
            PrePostCopyProperties.FeaturesToMerge = featuresToMergeList;

            return true;
        }

        public override void PostCopyProcess() {
            
            // Terminate features first, since "EndIntersectingFeatures" may remove IO-features in Network Task Creation
            List<int> featuresToTerminate = GenericDoubletHelper.GetFeaturesToBeTerminatedFromDoublets();
            ImportFileTaskAndFeatureToolkit.TerminateFeatures(PrePostCopyProperties.FileOptions.DestinationModel, featuresToTerminate);

            // Removing features that remains after doublet check
            if (PrePostCopyProperties.FeaturesToRemove.Count != 0) {
                ImportFileTaskAndFeatureToolkit.RemoveFeatures(PrePostCopyProperties.FeaturesToRemove, PrePostCopyProperties.FileOptions.DestinationModel);
            }

            // merge doublets, update preCopyProps.ResultFeatures etc.
            GenericDoubletHelper.MergeDoubletFeatures(PrePostCopyProperties);
            
            // ResultFeatures is read after the merge step, which the comment above says updates
            // it.
            var taskUpdateProps = new TaskCreatorHelper.TaskUpdateProperties(PrePostCopyProperties.ResultFeatures, PrePostCopyProperties.ResultNetElementIds, PrePostCopyProperties.FeaturesToRemove, new List<int>(), PrePostCopyProperties.IsSingleTask);
            PrePostCopyProperties.ImportPolicy.TaskUpdatePolicy.UpdateTasks(PrePostCopyProperties.TaskDefinition, ref PrePostCopyProperties.FileOptions, taskUpdateProps);
            
            GenericDoubletHelper.PostProcessDoublets(PrePostCopyProperties.FileOptions);
        }
    }

    /// <summary>
    /// No features are removed or merged, so empty lists stand in for the removed and fourth id
    /// arguments.
    /// </summary>
    public class CopyProcessNoDoublets : CopyProcessing {

        public CopyProcessNoDoublets(OpenFileToolOptions fileOptions, ImportPolicy importPolicy) : base(fileOptions) {
            PrePostCopyProperties.ImportPolicy = importPolicy;
        }

        public override bool PreCopyProcess() {
            PrePostCopyProperties.ImportPolicy.CleanUpObsoleteTaskStructure(PrePostCopyProperties);
            return true;
        }

        public override void PostCopyProcess() {
            var taskUpdateProps = new TaskCreatorHelper.TaskUpdateProperties(PrePostCopyProperties.ResultFeatures, PrePostCopyProperties.ResultNetElementIds, new List<int>(), new List<int>(), PrePostCopyProperties.IsSingleTask);

            // Obsolete single tasks are removed before the remaining tasks are updated.
            PrePostCopyProperties.ImportPolicy.RemoveObsoleteSingleTasks(PrePostCopyProperties);
            PrePostCopyProperties.ImportPolicy.TaskUpdatePolicy.UpdateTasks(PrePostCopyProperties.TaskDefinition, ref PrePostCopyProperties.FileOptions, taskUpdateProps);
        }
    }
    #endregion
}
