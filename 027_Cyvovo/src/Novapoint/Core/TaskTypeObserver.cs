namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The native observer a task tree registers with its task manager to hear of task types changed there;
    /// the tree frees it with its native resources.
    /// </summary>
    internal struct TaskTypeObserver
    {
        /// <summary>Key of the observer in the engine's store.</summary>
        public int Handle;
    }
}
