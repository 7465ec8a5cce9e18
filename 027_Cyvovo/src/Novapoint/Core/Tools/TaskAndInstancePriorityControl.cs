namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The priority page of a design task that takes input tasks: the order of its input tasks and, unless the
    /// page is for the tasks only, of the overlapping surfaces.
    /// </summary>
    public class TaskAndInstancePriorityControl : PriorityControl
    {
        /// <summary>
        /// Creates the page on <paramref name="options"/>.
        /// </summary>
        /// <param name="options">The priority options shown and written back.</param>
        /// <param name="currentModel">The model the input comes from.</param>
        /// <param name="isTaskUIOnly">True when only the order of the input tasks is shown.</param>
        public TaskAndInstancePriorityControl(PriorityControlOptions options, QuadriModel currentModel, bool isTaskUIOnly)
            : base(options, currentModel, PriorityUITableType.MultiTable, true)
        {
            InstanceTableVisible = !isTaskUIOnly;
        }
    }
}
