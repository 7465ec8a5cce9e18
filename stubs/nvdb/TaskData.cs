// Stand-in for the native model engine (nvdb): one execution of a task definition.

namespace nvdb
{
    using System;

    /// <summary>
    /// An execution (a run) of a task definition: its id, when it ran, whether it is new (not yet in the task file), and
    /// the properties it ran with and produced.
    /// </summary>
    public sealed class TaskData
    {
        public int Id;
        public DateTime Time;
        public bool IsTemporary;
        public bool IsNew = true;
        public readonly TaskPropertyData Properties = new TaskPropertyData();
    }
}
