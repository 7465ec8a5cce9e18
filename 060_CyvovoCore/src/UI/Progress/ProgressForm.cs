using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.UI.Progress
{
    /// <summary>
    /// Progress dialog for a job that runs in the current (UI) thread: shown as a dialog, it runs
    /// the job, which reports its progress through a <see cref="ProgressItem"/>, and closes with OK
    /// when the job succeeded.
    /// </summary>
    internal class ProgressForm : Form
    {
        private readonly WorkerDelegate m_TheWorkToDo;
        private readonly Label m_StatusLabel;
        private readonly Button m_CancelButton;
        private bool m_WorkerFinished;

        internal ProgressForm(ProgressFlags flags, WorkerDelegate theWorkToDo)
        {
            m_TheWorkToDo = theWorkToDo;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 90);
            BackColor = SystemColors.ControlLightLight;

            m_StatusLabel = new Label { Location = new Point(12, 12), Size = new Size(376, 20), AutoEllipsis = true };
            ProgressBar = new ProgressBar
            {
                Location = new Point(12, 45),
                Size = new Size(flags.HasFlag(ProgressFlags.CancelButton) ? 285 : 376, 23),
                Style = flags.HasFlag(ProgressFlags.Marquee) ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous
            };
            m_CancelButton = new Button
            {
                Location = new Point(303, 45),
                Size = new Size(85, 23),
                Text = "Cancel",
                Visible = flags.HasFlag(ProgressFlags.CancelButton)
            };
            m_CancelButton.Click += CancelButton_Click;
            Controls.Add(m_StatusLabel);
            Controls.Add(ProgressBar);
            Controls.Add(m_CancelButton);
        }

        public ProgressBar ProgressBar { get; }

        public string StatusText
        {
            get { return m_StatusLabel.Text; }
            set { m_StatusLabel.Text = value; }
        }

        /// <summary>
        /// The question the user must confirm to cancel; empty to cancel at once.
        /// </summary>
        public string CancelWarningText { get; set; }

        /// <summary>
        /// Whether the user asked to cancel the job.
        /// </summary>
        public bool UserCanceled { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            bool ok = false;
            try
            {
                ok = m_TheWorkToDo(new ProgressItem(this));
            }
            finally
            {
                m_WorkerFinished = true;
                DialogResult = ok && !UserCanceled ? DialogResult.OK : DialogResult.Cancel;
                Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The job decides when the dialog closes.
            if (!m_WorkerFinished)
            {
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(CancelWarningText) &&
                MessageBox.Show(this, CancelWarningText, ApplicationBase.Instance?.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }
            UserCanceled = true;
            m_CancelButton.Enabled = false;
        }
    }
}
