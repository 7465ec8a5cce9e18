/*
 * Runs a background job through a ProgressItemThreaded and mirrors its progress into this dialog's
 * bar and label, the Windows taskbar and the application status bar, as chosen by ProgressFlags.
 * The form starts transparent. A timer and every progress report then estimate the total run time
 * and reveal it only for jobs that look long, so quick jobs never flash a dialog. The constructor
 * attaches the progress and completion handlers, and OnLoad then starts the job. Completion sets
 * DialogResult to OK, Cancel or Abort (keeping the error in Exception), which closes the form when
 * it was shown with ShowDialog. Any close is refused until the worker has finished.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Properties;
using Microsoft.WindowsAPICodePack.Taskbar;
using ComponentResourceManager = System.ComponentModel.ComponentResourceManager;


namespace Cyvovo.Core.UI.Progress
{
    internal class ProgressFormThread : Form
    {
        internal ProgressFormThread(ProgressFlags flags, WorkerDelegate theWorkToDo) :
            this(flags, new ProgressItemThreaded(flags, theWorkToDo))
        {
        }

        internal ProgressFormThread(ProgressFlags flags, WorkerWithArgumentDelegate theWorkToDo, object argument) :
            this(flags, new ProgressItemThreaded(flags, theWorkToDo, argument))
        {
        }

        internal ProgressFormThread(ProgressFlags flags, WorkerDelegate theWorkToDo, StartWorkerDelegate startWorker, EndWorkerDelegate endWorker) :
            this(flags, new ProgressItemThreaded(flags, theWorkToDo), startWorker, endWorker)
        {
        }

        private ProgressFormThread(ProgressFlags flags, ProgressItemThreaded progressItem) :
            this(flags, progressItem, null, null)
        {
        }

        /// <summary>
        /// The start delegate runs synchronously on the constructing thread, before the job is even
        /// created. The end delegate is stored only inside this branch, so it is called on
        /// completion only when a start delegate was also given.
        /// </summary>
        private ProgressFormThread(ProgressFlags flags, ProgressItemThreaded progressItem, StartWorkerDelegate startWorker, EndWorkerDelegate endWorker)
        {
            InitializeComponent();
            // Runs first so the stopwatch and the reveal timer start counting from construction,
            // not from load.
            HideForm();

            if (startWorker != null)
            {
                m_EndWorkerWorker = endWorker;
                m_Log.Debug("Calling startWorker delegate");
                this.Message = Cyvovo.Core.Properties.Resources.ProgressFormThread_Loading_engine;
                startWorker();

            }

            Flags = flags;

            m_ProgressItem = progressItem;
            // Handlers are attached before the job starts (OnLoad), so no progress or completion
            // event is missed.
            m_ProgressItem.ProgressChanged += m_ProgressItem_ProgressChanged;
            m_ProgressItem.RunWorkerCompleted += m_ProgressItem_RunWorkerCompleted;

            ProgressBar.ForeColor = SystemColors.Highlight;
            progressStatusLabel.Text = string.Empty;

            // Marquee jobs report no meaningful percentage, so the taskbar shows an indeterminate
            // state. Determinate taskbar values are set per report in
            // m_ProgressItem_ProgressChanged instead.
            if (!ApplicationBase.Instance.IsConsoleApplication && TaskbarManager.IsPlatformSupported && Flags.HasFlag(ProgressFlags.WindowsTaskbar) && Flags.HasFlag(ProgressFlags.Marquee))
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
                m_Log.DebugFormat("TaskbarProgressBarState set to Indeterminate");
            }

            if (Flags.HasFlag(ProgressFlags.ProgressForm) && Flags.HasFlag(ProgressFlags.Marquee))
            {
                ProgressBar.Style = ProgressBarStyle.Marquee;
                m_Log.Debug("ProgressBarStyle set to Marquee");
            }
        }


        #region Hide dialog for short runs

        private bool ShowDisplay { get; set; }
        private int ShowDelay { get; set; }
        private System.Windows.Forms.Timer ShowTimer { get; set; }

        /// <summary>
        /// The form is made transparent rather than hidden, so it can still be loaded and shown
        /// modally; OnLoad, which starts the job, therefore still runs. The stopwatch feeds both
        /// the show estimate and the elapsed time in the completion log.
        /// </summary>
        public void HideForm()
        {
            FormHiddenStopwatch = new Stopwatch();
            FormHiddenStopwatch.Start();

            ShowDisplay = false;
            ShowDelay = 2000; //ms
            ShowTimer = new System.Windows.Forms.Timer
            {
                Interval = ShowDelay //milliseconds
            };

            ShowTimer.Tick += AllowShowTimer_Tick;
            ShowTimer.Start();

            this.Opacity = 0.0;
            this.ShowInTaskbar = false;
        }

        protected Stopwatch FormHiddenStopwatch { get; set; }

        /// <summary>
        /// The timer is stopped while deciding. If the estimate still says hide, it is restarted,
        /// so the check repeats every ShowDelay (2000 ms) until the form is revealed or closed.
        /// </summary>
        void AllowShowTimer_Tick(object sender, EventArgs e)
        {
            ShowTimer.Stop();
            m_Log.Debug("Stop progress timer. Check estimate if dialog shall be shown.");
            if (!ShowDisplay)
            {
                if (CheckEstimatedShowDialog(FormHiddenStopwatch.ElapsedMilliseconds))
                {
                    ShowDisplay = true;
                    this.Show();
                }
                else
                { //not shown, restart timer
                    ShowTimer.Start();
                    m_Log.Debug("Restarted timer. Dialog not shown.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Declared without override, so calls made through this type, such as from the tick and
        /// progress handlers, reach this method rather than Form.Show. It only raises the opacity
        /// of the already loaded form.
        /// </summary>
        public void Show()
        {
            m_Log.Debug("Show progress form after a 2sec delay.");
            this.Opacity = 100.0;
        }

        /// <summary>
        /// m_WorkerFinished is set first so that the close caused by setting DialogResult below is
        /// no longer refused by ProgressForm_FormClosing.
        /// </summary>
        private void m_ProgressItem_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_WorkerFinished = true;

            if (m_EndWorkerWorker != null)
            {
                m_Log.Debug("Calling endWorker delegate");
                this.Message = Cyvovo.Core.Properties.Resources.ProgressFormThread_EndWorkerText;
                m_EndWorkerWorker();

            }

            if (!ApplicationBase.Instance.IsConsoleApplication && TaskbarManager.IsPlatformSupported && Flags.HasFlag(ProgressFlags.WindowsTaskbar))
            {
                TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
                m_Log.Debug("TaskbarProgressBarState.NoProgress");
            }

            if (Flags.HasFlag(ProgressFlags.Statusbar))
            {
                ApplicationBase.Instance.UI.StatusbarManager.ResetProgress();
            }

            // Cancellation is checked before the error, so a cancelled run reports Cancel even if
            // an error is also present.
            if (e.Cancelled)
            {
                m_Log.Warn("User canceled operation!");
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            if (e.Error != null)
            {
                this.Exception = e.Error;
                this.DialogResult = DialogResult.Abort;
                m_Log.WarnFormat("Progress failed with exception in {0}", FormHiddenStopwatch.Elapsed.ToString("c"));
                return;
            }

            this.DialogResult = DialogResult.OK;
            m_Log.InfoFormat("Progress completed in {0}", FormHiddenStopwatch.Elapsed.ToString("c"));
        }

        /// <summary>
        /// Holds the worker's error when DialogResult is Abort. It is not set on the OK or Cancel
        /// paths.
        /// </summary>
        public Exception Exception
        {
            get;
            private set;
        }

        /// <summary>
        /// Each report also re-runs the show estimate, so a hidden form can appear between timer
        /// ticks.
        /// </summary>
        void m_ProgressItem_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (!ShowDisplay)
            {
                if (CheckEstimatedShowDialog(FormHiddenStopwatch.ElapsedMilliseconds))
                {
                    ShowDisplay = true;
                    this.Show();
                }
            }

            if (Flags.HasFlag(ProgressFlags.ProgressForm))
            {
                ProgressBar.Value = e.ProgressPercentage;
            }

            // The taskbar gets determinate values only for non-marquee jobs, matching the
            // indeterminate state set in the constructor for marquee ones.
            if (!ApplicationBase.Instance.IsConsoleApplication && TaskbarManager.IsPlatformSupported && Flags.HasFlag(ProgressFlags.WindowsTaskbar) && !Flags.HasFlag(ProgressFlags.Marquee))
            {
                TaskbarManager.Instance.SetProgressValue(e.ProgressPercentage, 100);
            }

            if (Flags.HasFlag(ProgressFlags.Statusbar))
            {
                ApplicationBase.Instance.UI.StatusbarManager.SetProgressValue(e.ProgressPercentage);
            }

            // Only string user states update the message text. Other payload types are ignored
            // here.
            if (e.UserState != null)
            {
                String userState = e.UserState as String;
                if (userState != null)
                {
                    if (Flags.HasFlag(ProgressFlags.ProgressForm))
                    {
                        Message = userState;
                    }

                    if (Flags.HasFlag(ProgressFlags.Statusbar))
                    {
                        ApplicationBase.Instance.UI.StatusbarManager.SetProgressMessage(userState);
                    }
                }
            }
        }

        /// <summary>
        /// Marquee jobs are shown at the first check. Otherwise the total time is extrapolated from
        /// the fraction done. Example: 500 ms elapsed at value 10 of 0..100 gives 500 / 0.1 = 5000
        /// ms, which is above 4000, so the form shows. At value 20 the estimate is 2500 ms, so the
        /// form stays hidden.
        /// </summary>
        private bool CheckEstimatedShowDialog(long elapsedMilliseconds)
        {
            if (ProgressBar.Maximum == 0)
            {
                throw new InvalidOperationException("Maximum value cannot be 0!");
            }

            bool show = false;
            if (Flags.HasFlag(ProgressFlags.Marquee))
            {
                show = true;
            }
            else
            {
                // Estimates from the first 100 ms are too noisy, so non-marquee jobs stay hidden
                // during that time.
                if (elapsedMilliseconds <= 100) //wait at beginning
                    return(false);

                if (!ProgressBar.Value.Equals(0))
                {
                    //estimate status
                    try
                    {
                        double estimatTotalTime = elapsedMilliseconds / ((double)ProgressBar.Value / (ProgressBar.Maximum - ProgressBar.Minimum));
                        // Jobs expected to take more than twice ShowDelay (4000 ms) are revealed
                        // early.
                        int minTimeMS = ShowDelay * 2;
                        if (estimatTotalTime > minTimeMS)
                        {
                            m_Log.DebugFormat("Force showing progress dialog (estimat total time {0}ms, current value {1})", estimatTotalTime, ProgressBar.Value);
                            show = true;
                        }
                    }
                    catch (DivideByZeroException ex)
                    {
                        m_Log.Warn(String.Format("DivideByZeroException! Check calculcation! timeTaken:{0}, ProgressValue:{1}, Min:{2}, Max:{3}", elapsedMilliseconds, ProgressBar.Value, ProgressBar.Minimum, ProgressBar.Maximum), ex);
                    }
                }
                else
                {
                    //ProgressValue is 0 because progress to long, open progress dialog
                    if (elapsedMilliseconds + 10 >= ShowDelay)
                    {
                        m_Log.DebugFormat(String.Format("Force showing progress dialog [Current progress bar value is {0}]", ProgressBar.Value));
                        show = true;
                    }
                }
            }

            return show;
        }

        /// <summary>
        /// Exposes the designer-created bar so callers can adjust its range or style.
        /// CheckEstimatedShowDialog reads its Minimum, Maximum and Value.
        /// </summary>
        public ProgressBar ProgressBar
        {
            get
            {
                return progressBar;
            }
        }

        public ProgressBarStyle ProgressBarStyle
        {
            set
            {
                ProgressBar.Style = value;
            }
        }

        public string Message
        {
            get
            {
                return progressStatusLabel.Text;
            }
            set
            {
                progressStatusLabel.Text = value;
            }
        }

        /// <summary>
        /// The cancel button is shown and enabled only when the CancelButton flag is set. The job
        /// starts after base.OnLoad, once the window exists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            buttonCancel.Visible = Flags.HasFlag(ProgressFlags.CancelButton);
            buttonCancel.Enabled = Flags.HasFlag(ProgressFlags.CancelButton);
            m_Log.Debug(String.Format("ProgressFormThread loaded.. (flags {0})", Flags));
            // The job starts once the dialog is shown: its progress, its completion and what it
            // invokes on the owner window then find their window handles made.
            m_ProgressItem.RunWorkerAsync();
        }

        /// <summary>
        /// An optional warning lets the user back out. The button is then disabled so cancellation
        /// is requested only once, and the form stays open until the completion handler runs.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (m_ProgressItem.HasCancelWarningText)
            {
                DialogResult result = MessageBox.Show(this, m_ProgressItem.CancelWarningText, ApplicationBase.Instance.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result != DialogResult.OK)
                    return;
            }

            buttonCancel.Enabled = false;
            m_ProgressItem.CancelAsync();
        }

        /// <summary>
        /// Refuses every close, including the window's close box, while the job is still running.
        /// </summary>
        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_WorkerFinished)
            {
                e.Cancel = true;
            }

            ShowTimer.Stop();
            ShowTimer.Dispose();
        }

        #region Private Fields

        private readonly static ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set only by the completion handler. It gates closing the form.
        /// </summary>
        private bool m_WorkerFinished;
        private ProgressItemThreaded m_ProgressItem;
        private EndWorkerDelegate m_EndWorkerWorker;
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Set once in the constructor. It decides which of the form, the taskbar and the status
        /// bar receive progress, and whether the cancel button appears.
        /// </summary>
        private ProgressFlags Flags { get; set; }
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ProgressBar progressBar;
        private DelayedUpdatedLabel progressStatusLabel;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Disposes the designer container before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout, text and sizes come from the form's resources. The status label is a
        /// DelayedUpdatedLabel, which backs the Message property.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(ProgressFormThread));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.progressStatusLabel = new DelayedUpdatedLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            this.progressBar.Step = 1;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.progressBar);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // progressStatusLabel
            // 
            resources.ApplyResources(this.progressStatusLabel, "progressStatusLabel");
            this.progressStatusLabel.Name = "progressStatusLabel";
            // 
            // ProgressFormThread
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressStatusLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressFormThread";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
