namespace Cyvovo.Core.UI.Progress.Obsolete
{
    /// <summary>
    /// The older progress manager: one for the program, handing out the progress items long tasks step through.
    /// </summary>
    public class ProgressManager
    {
        private static readonly ProgressManager s_Instance = new ProgressManager();

        private ProgressManager()
        {
        }

        public static ProgressManager Instance()
        {
            return s_Instance;
        }

        /// <summary>A new progress item at its start.</summary>
        public IProgressItem CreateProgressItem()
        {
            return new ProgressItem();
        }
    }
}
