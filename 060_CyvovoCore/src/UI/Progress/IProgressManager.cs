namespace Cyvovo.Core.UI.Progress
{
    /// <summary>
    /// Runs a worker with the progress display chosen by the flags.
    /// </summary>
    public interface IProgressManager
    {
        bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo);
        /// <summary>
        /// Start and end run around the worker.
        /// </summary>
        bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo, StartWorkerDelegate start, EndWorkerDelegate end);
        /// <summary>
        /// True while a progress runs, so callers can avoid starting a second one.
        /// </summary>
        bool ProgressActive { get; }

        bool StartProgress(ProgressFlags flags, WorkerWithArgumentDelegate theWorkToDo, object argument);

        /// <summary>
        /// Runs the worker on the calling thread, so a UI thread is blocked until it returns.
        /// </summary>
        bool StartProgressInCurrentThread(ProgressFlags flags, WorkerDelegate theWorkToDo);
    }

    /// <summary>
    /// Flags combine, as ProgressForm | CancelButton = 0x09.
    /// </summary>
    [System.Flags]
    public enum ProgressFlags
    {
        ProgressForm = 0x01,
        Statusbar = 0x02,
        WindowsTaskbar = 0x04,
        CancelButton = 0x08,
        /// <summary>
        /// Marquee shows activity without a percentage.
        /// </summary>
        Marquee = 0x10,
    }
}
