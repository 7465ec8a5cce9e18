using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// What a re-run that reads all files again deletes first: the features and net elements that the given
    /// (import) tasks' last runs and those of all their sub tasks gave, read-only ones excepted.
    /// </summary>
    public class DeleteObjectsTopLevel : DeleteObjectsSubLevel
    {
        /// <summary>The task and every task under it.</summary>
        protected override IEnumerable<QuadriTaskDefinition> GetTasks(QuadriTaskDefinition task)
        {
            var tasks = new List<QuadriTaskDefinition> { task };
            var folder = task as ITaskFolder;
            folder?.ForEachTaskDefinition(tasks.Add);
            return tasks;
        }
    }
}
