using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Contains arugments for feature query called from query or area selection tools.
    /// </summary>
    public class FeatureQuerySetupArgs
    {
        /// <summary>
        /// An instance with no data, can be used in place of a null reference.
        /// </summary>
        public static readonly FeatureQuerySetupArgs Empty = new FeatureQuerySetupArgs();

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="excludedTaskTypes">Excluded task types.</param>
        /// <param name="excludedTasks">Excluded taks (IDs).</param>
        /// <param name="useProcessBasedSelection">Process based.</param>
        /// <param name="readOnlyMode">Read-only mode.</param>
        /// <param name="taskSelectablePredicate">Task selectable predicate.</param>
        public FeatureQuerySetupArgs(IEnumerable<string> excludedTaskTypes, IEnumerable<int> excludedTasks, bool useProcessBasedSelection, bool readOnlyMode, Func<QuadriTaskDefinition, bool> taskSelectablePredicate = null)
        {
            // Copies the given sequences, so later changes to the caller's collections are not
            // seen here; null becomes an empty list.
            this.ExcludedTaskTypes = excludedTaskTypes != null ? new List<string>(excludedTaskTypes) : new List<string>();
            this.ExcludedTasks = excludedTasks != null ? new List<int>(excludedTasks) : new List<int>();
            this.ReadOnlyMode = readOnlyMode;
            this.UseProcessBasedSelection = useProcessBasedSelection;
            // May be null.
            this.TaskSelectablePredicate = taskSelectablePredicate;
        }

        /// <summary>
        /// No exclusions, not process based and writable.
        /// </summary>
        public FeatureQuerySetupArgs()
            : this(null, null, false, false, null)
        {
        }

        /// <summary>
        /// Excluded task types.
        /// </summary>
        public List<string> ExcludedTaskTypes { get; private set; }

        /// <summary>
        /// Excluded tasks (IDs)
        /// </summary>
        public List<int> ExcludedTasks { get; private set; }

        /// <summary>
        /// Use process based selection.
        /// </summary>
        public bool UseProcessBasedSelection { get; private set; }

        /// <summary>
        /// Use read-only mode.
        /// </summary>
        public bool ReadOnlyMode { get; private set; }

        /// <summary>
        /// The selectable predicate for tasks.
        /// </summary>
        public Func<QuadriTaskDefinition, bool> TaskSelectablePredicate { get; }

    }
}
