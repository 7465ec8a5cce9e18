// Stand-in for the native model engine (nvdb): the states of the engine's task type (its TaskType class; the
// name TaskType stands here for the kind of a task type), written from what our callers use.

namespace nvdb
{
    /// <summary>
    /// The states the engine gives a task type: here only its version state (its approval workflow).
    /// </summary>
    public static class TaskTypeStates
    {
        public enum TaskVersionState
        {
            None,
            Draft,
            Submitted,
            Approved,
            Archived
        }
    }
}
