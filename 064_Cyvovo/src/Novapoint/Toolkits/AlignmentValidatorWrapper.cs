using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Checks the alignments an import brings against those the destination model holds.
    /// </summary>
    public static class AlignmentValidatorWrapper
    {
        private const string AlignmentTaskTag = "AlignmentDesign";

        /// <summary>
        /// Removes from <paramref name="sourceModel"/> the alignment tasks whose name an alignment task of
        /// <paramref name="destinationModel"/> already has (names compared without regard to case), so the
        /// import does not bring them twice; the tasks removed.
        /// </summary>
        public static List<ITaskType> RemoveDupplicate(QuadriModel sourceModel, QuadriModel destinationModel)
        {
            var removed = new List<ITaskType>();
            if (sourceModel == null || destinationModel == null)
            {
                return removed;
            }
            var existingNames = new HashSet<string>(AlignmentTasks(destinationModel).Select(t => t.Name), StringComparer.OrdinalIgnoreCase);
            foreach (QuadriTaskDefinition task in AlignmentTasks(sourceModel).Where(t => existingNames.Contains(t.Name)).ToList())
            {
                if (task.CanBeDeleted())
                {
                    removed.Add(task);
                    task.Delete();
                }
            }
            return removed;
        }

        private static IEnumerable<QuadriTaskDefinition> AlignmentTasks(QuadriModel model)
        {
            return model.TaskTree.TaskIndex.All.OfType<QuadriTaskDefinition>()
                .Where(t => !t.IsDeleted && t.TaskTypeTag == AlignmentTaskTag);
        }
    }
}
