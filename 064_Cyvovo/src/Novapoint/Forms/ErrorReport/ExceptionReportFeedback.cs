using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    /// <summary>
    /// Tells the user that the error report was sent, and the number it was sent under.
    /// </summary>
    public class ExceptionReportFeedback : Form
    {
        public ExceptionReportFeedback(string reportId)
        {
            ReportId = reportId;
            Text = "Error Report Sent";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label
            {
                AutoSize = true,
                Text = string.Format("Thank you. The error report was sent as report number {0}.\r\nPlease give this number when you contact support about it.", reportId)
            });
            layout.Controls.Add(okButton);
            Controls.Add(layout);
            AcceptButton = okButton;
        }

        /// <summary>
        /// The number the report was sent under.
        /// </summary>
        public string ReportId { get; }
    }
}
