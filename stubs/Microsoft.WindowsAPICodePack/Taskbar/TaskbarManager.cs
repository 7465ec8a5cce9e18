// Stand-in for the Windows API Code Pack: TaskbarManager (Microsoft.WindowsAPICodePack.Taskbar), written from what our callers use.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// The program's taskbar button. It keeps the progress it is given; only the Windows shell (Windows 7
    /// and later) shows a taskbar progress, so elsewhere <see cref="IsPlatformSupported"/> is false.
    /// </summary>
    public class TaskbarManager
    {
        private static readonly TaskbarManager s_Instance = new TaskbarManager();

        private TaskbarManager()
        {
        }

        public static TaskbarManager Instance { get { return s_Instance; } }

        public static bool IsPlatformSupported
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1); }
        }

        public TaskbarProgressBarState ProgressState { get; private set; }

        public int ProgressValue { get; private set; }

        public int ProgressMaximum { get; private set; }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            ProgressState = state;
        }

        /// <summary>
        /// Shows <paramref name="currentValue"/> out of <paramref name="maximumValue"/>.
        /// </summary>
        public void SetProgressValue(int currentValue, int maximumValue)
        {
            ProgressMaximum = maximumValue;
            ProgressValue = Math.Max(0, Math.Min(currentValue, maximumValue));
            if (ProgressState == TaskbarProgressBarState.NoProgress || ProgressState == TaskbarProgressBarState.Indeterminate)
                ProgressState = TaskbarProgressBarState.Normal;
        }
    }
}
