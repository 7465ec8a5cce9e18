namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The task index as the task tree keeps it: task types and executions are added and removed as the tree changes.
    /// </summary>
    internal interface IWritableTaskIndex : ITaskIndex
    {
        /// <summary>Adds a task execution.</summary>
        void Add(QuadriTaskExecution taskExecution);

        /// <summary>Adds a task type.</summary>
        void Add(QuadriTaskType taskType);

        /// <summary>Adds a task type and those below it that are not in the index yet.</summary>
        void AddRecursiveIfNotExists(QuadriTaskType taskType);

        /// <summary>Removes a task execution.</summary>
        bool Remove(QuadriTaskExecution taskExecution);

        /// <summary>Removes a task type.</summary>
        bool Remove(QuadriTaskType taskType);

        /// <summary>Removes the task type with an id.</summary>
        bool Remove(int id);

        /// <summary>Removes the task execution with an id.</summary>
        bool RemoveTaskExecutionById(int id);

        /// <summary>Removes every task type and execution.</summary>
        void Clear();
    }
}
