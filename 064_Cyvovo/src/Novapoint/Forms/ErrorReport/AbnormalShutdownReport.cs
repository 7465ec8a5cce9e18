/*
 * Dialog shown after the previous session ended abnormally. The constructor picks a crash report
 * folder and starts exporting log files in the background. When the user chooses Send, the click
 * handler waits for that export, completes it, and builds the attachment list from txt and zip
 * files in the folder, a user input file and any extra files the user added. It then sends the
 * report and, if an id comes back, shows a feedback form for it.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    public partial class AbnormalShutdownReport : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbnormalShutdownReport"/> class.
        /// </summary>
        public AbnormalShutdownReport()
        {
            InitializeComponent();

            // Set after InitializeComponent so the product name replaces the designer's fixed
            // title.
            Text = Text = Application.ProductName + " Abnormal Shutdown";
            StartPosition = FormStartPosition.CenterParent;

            CrashReportFolder = ExceptionReportHelper.GetCrashReportFolder();

            // The export runs while the user reads the dialog; the send path waits on this task
            // before it reads the folder.
            var logPreparationTask = ExceptionReportHelper.ExportLogFilesAsync(CrashReportFolder,"Abnormal Shutdown detected.");
            LogFilePreparationTasks = new[] { logPreparationTask };
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Only a bare Escape closes the dialog, and returning true marks the key as handled;
            // all other keys go to the base handling.
            if (ModifierKeys == Keys.None && keyData == Keys.Escape)
            {
                Close();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private async void m_sendReportButton_Click(object sender, EventArgs e)
        {
            m_Log.Debug("Button SendReport Clicked.");

            // Saved so the finally block can restore the button and cursor whether sending
            // succeeds or fails.
            var sendButtonOldText = m_sendReportButton.Text;
            var currentCursor = Cursor;
            try
            {
                Cursor = Cursors.WaitCursor;
                m_sendReportButton.Enabled = false;
                m_sendReportButton.Text = "Sending..";

                try
                {
                    // Must finish before ExportLogFilesFinalStep and PrepareFileList, which work
                    // on the files the export writes.
                    WaitForLogFilesCompleted();

                    ExceptionReportHelper.ExportLogFilesFinalStep(CrashReportFolder);
                    AttachmentFileList = ExceptionReportHelper.PrepareFileList(CrashReportFolder, new List<string> { "txt", "zip" });
                    if (DetailsUserControl.DetailsTextChanged)
                    {
                        //Write the user input to file
                        var inputfile = ExceptionReportHelper.WriteInputFile(CrashReportFolder, "UserInput.txt", DetailsUserControl.DetailsText);
                        AttachmentFileList.Add(inputfile);
                    }
                    else
                    {
                        // An empty marker file is written when the user left the details text
                        // unchanged, so one of the two input files is attached.
                        var inputfile = ExceptionReportHelper.WriteInputFile(CrashReportFolder, "UserInputEmpty.txt", string.Empty);
                        AttachmentFileList.Add(inputfile);
                    }
                    if (DetailsUserControl.AdditionalFiles.Any())
                    {
                        AttachmentFileList.AddRange(DetailsUserControl.AdditionalFiles);
                    }
                }
                catch (System.IO.IOException ioEx)
                {
                    // An IOException skips the remaining attachment steps, but the report is still
                    // sent with whatever list was built.
                    m_Log.Error("Failed to write to user input file!", ioEx);
                }

                try
                {
                    var reportId = await ExceptionReportHelper.SendReport(new Exception("Abnormal shutdown in previous session detected"), false, AttachmentFileList);
                    // A null or empty id skips the feedback form, but DialogResult is still set to
                    // OK, which closes the modal dialog.
                    if (!string.IsNullOrEmpty(reportId))
                    {
                        m_Log.InfoFormat("Exception Report Sent [id:{0}]", reportId);
                        var fbForm = new ExceptionReportFeedback(reportId);
                        fbForm.ShowDialog(this);
                    }
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    m_Log.Error("Send Crash Report Failed!", ex);
                    // On failure the exception text is saved in the crash folder and the dialog
                    // stays open; the finally block re-enables the button so the user can try
                    // again.
                    System.IO.File.WriteAllText(System.IO.Path.Combine(CrashReportFolder, "SendReportFailed.txt"), ex.ToString());
                }
            }
            finally
            {
                Cursor = currentCursor;
                m_sendReportButton.Text = sendButtonOldText;
                m_sendReportButton.Enabled = true;
            }
        }

        private void WaitForLogFilesCompleted()
        {
            if (LogFilePreparationTasks == null)
            {
                m_Log.Warn("No log preparation tasks found.");
            }
            else if (LogFilePreparationTasks.All(t => t.IsCompleted))
            {
                m_Log.Debug("All log preparation tasks completed");
            }
            else
            {
                // The wait runs inside an indeterminate progress dialog, capped at 15000 ms. On
                // timeout it logs each task's status joined by "|", for example
                // "RanToCompletion|Running", and sending continues anyway.
                Cyvovo.Core.Application.ApplicationBase.Instance.ProgressManager.StartProgress(Cyvovo.Core.UI.Progress.ProgressFlags.ShowAsDialog | Cyvovo.Core.UI.Progress.ProgressFlags.Indeterminate, (progressItem) =>
                {
                    progressItem.SetMessage("Preparing the log files..");

                    if (Task.WaitAll(LogFilePreparationTasks, 15000))
                    {
                        m_Log.Debug("All log preparation tasks completed");
                    }
                    else
                    {
                        m_Log.Warn("Log preparation tasks not completed after waiting 15s! Status: " + string.Join("|", LogFilePreparationTasks.Select(t => t.Status)));
                    }

                    return true;
                });
            }
        }

        /// <summary>
        /// Public so callers can read the sent attachment list after the dialog closes.
        /// </summary>
        public List<string> AttachmentFileList { get; private set; }

        public string CrashReportFolder { get; private set; }

        private Task[] LogFilePreparationTasks { get; set; }

        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
