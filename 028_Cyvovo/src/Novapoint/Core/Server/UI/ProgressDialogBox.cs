using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Shows the progress and current step of the running server operation (<see cref="ServerOperations"/>) and
    /// closes when it is done. Cancel asks the operation to stop (<see cref="Interrupted"/>) while aborting is
    /// enabled. With developer info shown, the debug choices (enabled where the operation allows them) let the
    /// operation throw, kill the program or stop at a transaction stage, to test recovery.
    /// </summary>
    public class ProgressDialogBox : Form
    {
        private readonly Label m_MessageLabel;
        private readonly ProgressBar m_ProgressBar;
        private readonly Button m_CancelButton;
        private readonly ComboBox m_DebugComboBox;
        private readonly Timer m_Timer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="header">The operation, shown as the title</param>
        /// <param name="headerDescription">What the operation does</param>
        public ProgressDialogBox(string header, string headerDescription)
        {
            Text = header;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(400, 130);

            var descriptionLabel = new Label { Text = headerDescription, Location = new Point(12, 10), Size = new Size(376, 20) };
            m_MessageLabel = new Label { Location = new Point(12, 34), Size = new Size(376, 20) };
            m_ProgressBar = new ProgressBar { Location = new Point(12, 58), Size = new Size(376, 20), Minimum = 0, Maximum = 100 };
            m_CancelButton = new Button { Text = "Cancel", Location = new Point(313, 94), Size = new Size(75, 23) };
            m_CancelButton.Click += CancelButtonClick;
            m_DebugComboBox = new ComboBox { Location = new Point(12, 95), Size = new Size(290, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            m_DebugComboBox.Items.AddRange(new object[] { "", "Throw exception", "Kill process" });
            m_DebugComboBox.Items.AddRange(new object[]
            {
                TransactionMetaData.TransactionStageEnum.CommitNotStarted,
                TransactionMetaData.TransactionStageEnum.LocalSaveCompleted,
                TransactionMetaData.TransactionStageEnum.ServerCommitCompleted
            });
            m_DebugComboBox.SelectedIndex = 0;
            m_DebugComboBox.Visible = Novapoint.ShowDeveloperInfo;
            Controls.AddRange(new Control[] { descriptionLabel, m_MessageLabel, m_ProgressBar, m_CancelButton, m_DebugComboBox });

            m_Timer = new Timer { Interval = 100 };
            m_Timer.Tick += TimerTick;
            m_Timer.Start();
        }

        /// <summary>
        /// True once the user asked the operation to stop.
        /// </summary>
        public bool Interrupted { get; private set; }

        /// <summary>
        /// True when the operation is to kill the program (developer test of recovery).
        /// </summary>
        public bool DebugDoKill
        {
            get { return (string)Invoke(new Func<string>(() => m_DebugComboBox.Text)) == "Kill process"; }
        }

        /// <summary>
        /// The exception the operation is to throw (developer test), or null.
        /// </summary>
        public Exception DebugExceptionToThrow
        {
            get
            {
                return (string)Invoke(new Func<string>(() => m_DebugComboBox.Text)) == "Throw exception"
                    ? new InvalidOperationException("Debug exception thrown at the user's request")
                    : null;
            }
        }

        /// <summary>
        /// The transaction stage the operation is to stop at (developer test), or None.
        /// </summary>
        public TransactionMetaData.TransactionStageEnum DebugTransactionStage
        {
            get
            {
                object stage = Invoke(new Func<object>(() => m_DebugComboBox.SelectedItem));
                return stage is TransactionMetaData.TransactionStageEnum ? (TransactionMetaData.TransactionStageEnum)stage : TransactionMetaData.TransactionStageEnum.None;
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            Interrupted = true;
            m_CancelButton.Enabled = false;
        }

        private void TimerTick(object sender, EventArgs e)
        {
            int progress = ServerOperations.CurrentProgress;
            m_ProgressBar.Value = progress;
            m_MessageLabel.Text = ServerOperations.CurrentStatusMessage;
            m_CancelButton.Enabled = !Interrupted && ServerOperations.AbortEnabled;
            m_DebugComboBox.Enabled = ServerOperations.ThrowDebugExceptionEnabled;
            if (progress >= 100)
            {
                m_Timer.Stop();
                Close();
            }
        }

        /// <summary>
        /// Stops the timer with the dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_Timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
