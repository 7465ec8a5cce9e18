/*
 * Declares how work is started under a progress display. The caller passes ProgressFlags, whose
 * bits are named for a progress form, status bar, Windows taskbar, cancel button and marquee,
 * along with a worker delegate. The worker receives an IProgressItem through which it can report
 * steps and poll CancellationPending, and it returns a bool. Overloads add start and end
 * callbacks, an object argument that matches WorkerWithArgumentDelegate's second parameter, or a
 * run in the current thread. Each start method returns a bool, and ProgressActive exposes another.
 */
namespace Cyvovo.Core.UI.Progress
{
    public interface IProgressManager
    {
        bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo);
        bool StartProgress(ProgressFlags flags, WorkerDelegate theWorkToDo, StartWorkerDelegate start, EndWorkerDelegate end);
        bool ProgressActive { get; }

        bool StartProgress(ProgressFlags flags, WorkerWithArgumentDelegate theWorkToDo, object argument);

        bool StartProgressInCurrentThread(ProgressFlags flags, WorkerDelegate theWorkToDo);
    }

    /// <summary>
    /// The five base members are distinct bits (1, 2, 4, 8, 16) and combine with |; for example,
    /// ProgressForm | CancelButton = 0x09.
    /// </summary>
    [System.Flags]
    public enum ProgressFlags
    {
        ProgressForm = 0x01,
        Statusbar = 0x02,
        WindowsTaskbar = 0x04,
        CancelButton = 0x08,
        Marquee = 0x10,

        // Files of other versions name the flags by other names: each stands for the flags it means;
        // a name for what is left off (no cancel, no progress bar, determinate) stands for no flag.
        AllInProgressDialog = ProgressForm,
        /// <summary>
        /// Every name from here on reuses a base value or a combination of them. Because several
        /// names share one value, Enum.ToString on such a value may print any of those names, so
        /// compare values, not names.
        /// </summary>
        AlwaysOnTop = ProgressForm,
        AutoCloseDialog = ProgressForm,
        Blocking = ProgressForm,
        CloseableDialog = ProgressForm,
        Close = ProgressForm,
        HasProgressBar = ProgressForm,
        IsModal = ProgressForm,
        IsRunning = ProgressForm,
        IsSupportingProgress = ProgressForm,
        MakeTop = ProgressForm,
        Modal = ProgressForm,
        New = ProgressForm,
        OneProgressUnit = ProgressForm,
        Percent = ProgressForm,
        PopupWhenShowing = ProgressForm,
        Progress = ProgressForm,
        ProgressBar = ProgressForm,
        ProgressItem = ProgressForm,
        ShowAbsoluteProgress = ProgressForm,
        ShowAsDialog = ProgressForm,
        ShowAsModal = ProgressForm,
        ShowNumericalValue = ProgressForm,
        ShowProgress = ProgressForm,
        ShowProgressWindow = ProgressForm,
        ShowText = ProgressForm,
        ShowTitle = ProgressForm,
        StartButton = ProgressForm,
        Synchronous = ProgressForm,
        Visible = ProgressForm,
        CanWorkInBackground = Statusbar,
        IsRestartable = Statusbar,
        ManageRunningTasks = Statusbar,
        OneTask = Statusbar,
        ProcessBased = Statusbar,
        ShowAsAction = Statusbar,
        ShowCallback = Statusbar,
        ShowInTaskList = Statusbar,
        ShowTaskInfo = Statusbar,
        Status = Statusbar,
        ShowInWindowsTaskBar = WindowsTaskbar,
        Cancel = CancelButton,
        CanBeCancelled = CancelButton,
        CanCancel = CancelButton,
        Cancelable = CancelButton,
        CancelableDialog = CancelButton,
        CancelAsk = CancelButton,
        CancelEnabled = CancelButton,
        Cancellable = CancelButton,
        CanPause = CancelButton,
        EnableCancel = CancelButton,
        EnableProgressInfo = CancelButton,
        HasCancelButton = CancelButton,
        IsCancelable = CancelButton,
        IsCancellable = CancelButton,
        ResponsiveCancel = CancelButton,
        ShowUserCancelButton = CancelButton,
        Indeterminate = Marquee,
        IsIndeterminate = Marquee,
        ShowMarquee = Marquee,
        /// <summary>
        /// Combinations: 0x09 for these two, ShowAll = 0x0F (every base bit but Marquee) and All =
        /// 0x1F (every base bit).
        /// </summary>
        DeterminantWithWillCancel = ProgressForm | CancelButton,
        StandardWithAbort = ProgressForm | CancelButton,
        ShowAll = ProgressForm | Statusbar | WindowsTaskbar | CancelButton,
        All = ProgressForm | Statusbar | WindowsTaskbar | CancelButton | Marquee,
        /// <summary>
        /// These names are 0, no bit at all. OR-ing one in changes nothing (ProgressForm | NoCancel
        /// == ProgressForm), and flags.HasFlag(NoCancel) is true for any value of flags.
        /// </summary>
        Determinate = 0,
        DisableCancelButton = 0,
        HideOnCompleted = 0,
        IngnoreUserCancel = 0,
        NoCancel = 0,
        NoProgressBar = 0,
        NoTimeEstimation = 0,
        NoUpdate = 0,
    }
}
