using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The task execution added to or removed from a task definition.
    /// </summary>
    public class QuadriTaskExecutionEventArgs : EventArgs
    {
        public QuadriTaskExecutionEventArgs(QuadriTaskExecution affectedTaskExecution)
        {
            AffectedTaskExecution = affectedTaskExecution;
        }

        public QuadriTaskExecution AffectedTaskExecution { get; private set; }
    }
}
