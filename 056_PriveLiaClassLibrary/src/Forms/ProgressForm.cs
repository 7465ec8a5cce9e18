using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Runs a progress worker on its own thread while showing the step it is on. The dialog closes
    /// when the worker is done; an exception thrown by the worker comes out of ShowDialog.
    /// </summary>
    public class ProgressForm : Form
    {
        private Label m_lblMessage;
        private ProgressBar m_ProgressBar;
        private ProgressWorkerBase m_ProgressWorker;
        private Thread m_Thread;
        private Exception m_Error;
        private bool m_Done;

        public ProgressForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            m_lblMessage = new Label();
            m_ProgressBar = new ProgressBar();
            SuspendLayout();
            m_lblMessage.AutoEllipsis = true;
            m_lblMessage.Location = new System.Drawing.Point(12, 12);
            m_lblMessage.Size = new System.Drawing.Size(400, 34);
            m_ProgressBar.Location = new System.Drawing.Point(12, 52);
            m_ProgressBar.Size = new System.Drawing.Size(400, 20);
            m_ProgressBar.Style = ProgressBarStyle.Marquee;
            ClientSize = new System.Drawing.Size(424, 84);
            Controls.Add(m_lblMessage);
            Controls.Add(m_ProgressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }

        /// <summary>
        /// The job the dialog runs once it is shown.
        /// </summary>
        public ProgressWorkerBase ProgressWorker
        {
            get { return m_ProgressWorker; }
            set { m_ProgressWorker = value; }
        }

        /// <summary>
        /// The program's exit code when the user closes the dialog before the job is done.
        /// </summary>
        public int InterruptedByUser { get; set; }

        public ProgressBar TheProgressBar
        {
            get { return m_ProgressBar; }
        }

        /// <summary>
        /// Shows the dialog until the job is done, then hands on the job's exception if it threw one.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            DialogResult result = base.ShowDialog();
            if (m_Error != null)
                ExceptionDispatchInfo.Capture(m_Error).Throw();
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (m_ProgressWorker == null)
            {
                m_Done = true;
                Close();
                return;
            }
            m_ProgressWorker.Callback.MessageChanged += Callback_MessageChanged;
            m_Thread = new Thread(Run);
            m_Thread.IsBackground = true;
            m_Thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            m_Thread.Start();
        }

        private void Run()
        {
            try
            {
                m_ProgressWorker.Execute();
            }
            catch (Exception ex)
            {
                m_Error = ex;
            }
            // Once the user has closed the dialog, the job's end is no longer shown.
            if (!m_Done && IsHandleCreated)
                BeginInvoke(new MethodInvoker(WorkDone));
        }

        private void WorkDone()
        {
            m_ProgressWorker.Callback.MessageChanged -= Callback_MessageChanged;
            m_Done = true;
            DialogResult = m_Error == null ? DialogResult.OK : DialogResult.Abort;
            Close();
        }

        private void Callback_MessageChanged(object sender, EventArgs e)
        {
            string message = ((ProgressCallback)sender).Message;
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(delegate { m_lblMessage.Text = message; }));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!m_Done)
            {
                Environment.ExitCode = InterruptedByUser;
                m_Done = true;
            }
            base.OnFormClosing(e);
        }
    }
}
