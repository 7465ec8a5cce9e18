namespace Cyvovo.Core.UI.Progress
{
    /// <summary>
    /// Reports work progress as steps and nested subprocesses, each subprocess ending at a
    /// percentage of its parent.
    /// </summary>
    public interface IProgressItem
    {
        void SetMessage(string text);
        void SetCancelWarningText(string text);
        /// <summary>
        /// Steps is the count of PerformStep calls expected for the whole process.
        /// </summary>
        void StartProcess(long steps);
        /// <summary>
        /// EndPercentage limits this process to part of the range, so a later process can fill the
        /// rest.
        /// </summary>
        void StartProcess(long steps, int endPercentage);
        /// <summary>
        /// Must be paired with one EndSubprocess call, or later progress is reported inside the
        /// wrong range.
        /// </summary>
        void StartSubprocess(int endPercentage);

        void EndSubprocess();
        /// <summary>
        /// IMPORTANT method to end a subprocess with regard to the cancellation. 
        /// Check the boolean cancel variable to end the task delegate method (return)
        /// </summary>
        /// <param name="cancel"></param>
        void EndSubprocess(ref bool cancel);

        /// <summary>
        /// Overloads without a cancel argument report progress only and never stop the worker.
        /// </summary>
        void PerformStep();

        /// <summary>
        /// IMPORTANT method to end a process (= go to the next step) with regard to the cancellation
        /// Check the boolean cancel variable to end the task delegate method (return)
        /// </summary>
        /// <param name="cancel"></param>
        void PerformStep(ref bool cancel);
        /// <summary>
        /// Value advances by more than one step at once.
        /// </summary>
        void PerformStep(long value);

        /// <summary>
        /// IMPORTANT method to end a process (= go to the next step) with regard to the cancellation
        /// Check the boolean cancel variable to end the task delegate method (return)
        /// </summary>
        /// <param name="cancel"></param>
        void PerformStep(long value, ref bool cancel);

        /// <summary>
        /// Can be polled by a worker that does not use the ref cancel overloads.
        /// </summary>
        bool CancellationPending { get; }
    }

    /// <summary>
    /// The worker's return value is passed on as the result.
    /// </summary>
    public delegate bool WorkerDelegate(IProgressItem item);

    public delegate void StartWorkerDelegate();
    public delegate void EndWorkerDelegate();

    /// <summary>
    /// The argument is passed to the worker as it was given to StartProgress.
    /// </summary>
    public delegate bool WorkerWithArgumentDelegate(IProgressItem item, object argument);
}
