namespace PriveLiaClassLibrary
{
    /// <summary>
    /// A lengthy job (an import, reading or writing scanner data) that the progress form runs away
    /// from the user interface thread, telling what it does through its callback.
    /// </summary>
    public abstract class ProgressWorkerBase
    {
        private readonly ProgressCallback m_Callback = new ProgressCallback();

        /// <summary>
        /// Where the job tells which step it is on.
        /// </summary>
        public ProgressCallback Callback
        {
            get { return m_Callback; }
        }

        /// <summary>
        /// Does the job.
        /// </summary>
        public abstract void Execute();
    }
}
