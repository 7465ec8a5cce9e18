// Stand-in for the Windows API Code Pack: TaskbarProgressBarState (Microsoft.WindowsAPICodePack.Taskbar), written from what our callers use.

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    /// <summary>
    /// What the program's taskbar button shows as progress.
    /// </summary>
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate,
        Normal,
        Error,
        Paused
    }
}
