namespace Cyvovo.Core.UI.Progress.Obsolete
{
    /// <summary>
    /// A step counter of the older progress manager: it advances by its step size up to its maximum,
    /// each step with a message, until it is done.
    /// </summary>
    public interface IProgressItem
    {
        long Maximum { get; set; }

        long StepSize { get; set; }

        bool Done { get; set; }

        /// <summary>Advances one step with the message <paramref name="message"/>.</summary>
        void PerformStep(string message);
    }
}
