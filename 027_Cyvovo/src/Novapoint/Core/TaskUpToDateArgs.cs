using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// What QuadriTaskDefinition.IsUpToDate checks and finds: the predecessors modified after the task and, when
    /// checking recursively, the tasks visited.
    /// </summary>
    public class TaskUpToDateArgs
    {
        public TaskUpToDateArgs(bool checkRecursively)
        {
            CheckRecursively = checkRecursively;
            ModifiedPredecessors = new List<QuadriTaskDefinition>();
            VisitedTasks = new HashSet<QuadriTaskDefinition>();
        }

        public bool CheckRecursively { get; private set; }

        public List<QuadriTaskDefinition> ModifiedPredecessors { get; private set; }

        public HashSet<QuadriTaskDefinition> VisitedTasks { get; private set; }
    }
}
