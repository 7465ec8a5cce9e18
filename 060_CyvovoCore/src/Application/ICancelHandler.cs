namespace Cyvovo.Core.Application
{
    /// <summary>
    /// Implemented by a class that can cancel a running operation.
    /// </summary>
    public interface ICancelHandler
    {
        /// <summary>
        /// The priority of the handler.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Whether there is anything to cancel.
        /// </summary>
        bool AnythingToCancel { get; }

        /// <summary>
        /// Cancels the operation.
        /// </summary>
        void Cancel();
    }
}
