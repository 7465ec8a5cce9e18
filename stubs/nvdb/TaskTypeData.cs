// Stand-in for the native model engine (nvdb): a task type of the task tree (a folder or a task definition).

namespace nvdb
{
    using System;
    using System.Collections.Generic;

    /// <summary>The kind of a task type.</summary>
    public enum TaskType
    {
        Folder,
        Definition,
        Composite,
    }

    /// <summary>
    /// A task type: a folder holding task types, or a task definition holding its properties, executions and the
    /// ids of the task definitions it follows (predecessors) and that follow it (successors).
    /// </summary>
    public sealed class TaskTypeData
    {
        public int Id;
        public TaskType Kind;
        public Guid Guid;
        public string Name = string.Empty;
        public string Description = string.Empty;
        public DateTime Date;
        public bool ReadOnly;
        public bool Invisible;
        public bool IsNew = true;
        public bool IsUpdated;
        public string LockedByUser;
        public TaskManagerData Tree;
        public TaskTypeData Parent;
        public readonly List<TaskTypeData> Children = new List<TaskTypeData>();
        public readonly List<TaskData> Tasks = new List<TaskData>();
        public readonly List<Guid> Predecessors = new List<Guid>();
        public readonly List<Guid> Successors = new List<Guid>();
        public readonly TaskPropertyData Properties = new TaskPropertyData();
    }
}
