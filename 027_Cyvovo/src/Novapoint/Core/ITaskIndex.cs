namespace Cyvovo.Novapoint.Core
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The index of a model's task tree: every task type and task execution by id.
    /// </summary>
    public interface ITaskIndex
    {
        /// <summary>Gets the number of task types.</summary>
        int Count { get; }

        /// <summary>Gets every task type.</summary>
        IEnumerable<QuadriTaskType> All { get; }

        /// <summary>Gets the task type with an id; throws if there is none.</summary>
        QuadriTaskType this[int id] { get; }

        /// <summary>Tells whether there is a task type with an id.</summary>
        bool Contains(int id);

        /// <summary>Finds the task type with an id, or null.</summary>
        QuadriTaskType FindTaskType(int id);

        /// <summary>Finds the task folder with an id, or null.</summary>
        QuadriTaskFolder FindTaskFolder(int id);

        /// <summary>Finds the task definition with a globally unique id, or null.</summary>
        QuadriTaskDefinition FindTaskDefinition(Guid guid);

        /// <summary>Finds the task definition with an id, or null.</summary>
        QuadriTaskDefinition FindTaskDefinition(int id);

        /// <summary>Finds the task execution with an id, or null.</summary>
        QuadriTaskExecution FindTaskExecution(int id);

        /// <summary>Gets the number of task executions.</summary>
        int TaskExecutionCount { get; }

        /// <summary>Gets every task execution.</summary>
        IEnumerable<QuadriTaskExecution> AllTaskExecutions { get; }
    }
}
