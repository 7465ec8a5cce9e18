using System.Collections.Generic;

using Cyvovo.Novapoint.Tools;

using Cyvovo.Novapoint.Core;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Toolkits {

    /// <summary>
    /// <see cref="PrePostCopyProperties"/> is a struct containing all necessary properties needed in copy-processing <see cref="CopyProcessing"/>
    /// <para>
    /// <list type="bullet">
    /// Pre-copy processing:
    /// <item> <see cref="FeaturesToRemove"/></item>
    /// <item> <see cref="FeaturesToMerge"/></item>
    /// <item> <see cref="ImportPolicy"/></item>
    /// </list>
    /// </para>
    /// <para>
    /// <list type="bullet">
    /// Post-copy processing:
    /// <item> <see cref="ResultFeatures"/></item>
    /// <item> <see cref="MappedFeatureIdList"/></item>
    /// <item> <see cref="NetElementIdsRemoved"/></item>
    /// <item> <see cref="ResultNetElementIds"/></item>
    /// </list>
    /// </para>
    /// <para>
    /// <list type="bullet">
    /// Pre and Post copy processing:
    /// <item> <see cref="TaskDefinition"/></item>
    /// <item> <see cref="IsSingleTask"/></item>
    /// </list>
    /// </para>
    /// </summary>
    public struct PrePostCopyProperties {
        /// <summary>
        /// In pre-processing, this is the features to remove. In post-processing this is the features that are removed.
        /// Must initially contain ids of the database features prior to copy.
        /// </summary>
        public List<int> FeaturesToRemove;

        /// <summary>
        /// In pre-processing, this is the features to merge. In post-processing this is the features that are merged.
        /// Must initially contain ids of pairs of selected feature id and mapped feature id that are doubles.
        /// </summary>
        public List<KeyValuePair<int, int>> FeaturesToMerge;

        /// <summary>
        /// Result features in post-processing.
        /// </summary>
        public Core.QuadriFeatureSet ResultFeatures;

        /// <summary>
        /// Mapped feature id list in post-processing.
        /// </summary>
        public Core.QuadriFeatureIdList MappedFeatureIdList;
        /// <summary>
        /// Result net element ids in post-processing.
        /// </summary>
        public List<int> ResultNetElementIds;
        /// <summary>
        /// Net element ids removed in post-processing.
        /// </summary>
        public List<int> NetElementIdsRemoved;

        /// <summary>
        /// The current file options holding source and destination models for the toolkit.
        /// </summary>
        public OpenFileToolOptions FileOptions;

        /// <summary>
        /// Holds all specific options that are proper to each file type handled.
        /// </summary>
        public ImportPolicy ImportPolicy;

        /// <summary>
        /// The current task definition object.
        /// </summary>
        public QuadriTaskDefinition TaskDefinition;

        /// <summary>
        /// True when the import goes into a single task rather than into import subtasks of a
        /// composite task definition. It is passed on to the task update policy after copy, so it
        /// must be set before post-copy processing.
        /// </summary>
        public bool IsSingleTask;

        /// <summary>
        /// Will set flag IsSingleTask to true if at least True for:
        /// - TaskDefinition is a single type
        /// - TaskDefinition has no subtasks
        /// - TaskDefinition does not have any previously created import subtasks
        /// </summary>
        public void SetIsSingleTask() {
            // Reset first so that a call made after TaskDefinition has changed never keeps a stale
            // true value.
            IsSingleTask = false;
            // The cast gives null for any definition that is not composite, and that case counts
            // as single.
            QuadriCompositeTaskDefinition composite = TaskDefinition as QuadriCompositeTaskDefinition;

            // Short-circuit order matters: SubTaskTypeCount and AnyImportSubTasks are reached only
            // when composite is not null. A composite with subtask types but no import subtasks
            // yet still counts as single.
            if (composite == null || composite.SubTaskTypeCount == 0 || !TaskCreatorHelper.AnyImportSubTasks(composite)) {
                IsSingleTask = true;
            }
        }

    }
}
