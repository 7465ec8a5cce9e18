using System;

namespace Cyvovo.Core.UI.Progress
{
    /// <summary>
    /// Carries an exception thrown by a job on a worker thread back to the thread that started
    /// the job; the job's exception is the inner exception.
    /// </summary>
    [Serializable]
    public class WorkerThreadException : Exception
    {
        public WorkerThreadException(Exception innerException)
            : base(innerException?.Message ?? "The worker thread failed", innerException)
        {
        }
    }
}
