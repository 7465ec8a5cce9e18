namespace Cyvovo.Novapoint.Core.Tools.Controls
{
    /// <summary>
    /// One task in the user-defined order of the tasks whose surfaces overlap.
    /// </summary>
    public class TaskDependency
    {
        public TaskDependency(QuadriTaskDefinition currentTask)
        {
            CurrentTask = currentTask;
        }

        public QuadriTaskDefinition CurrentTask { get; private set; }
    }
}
