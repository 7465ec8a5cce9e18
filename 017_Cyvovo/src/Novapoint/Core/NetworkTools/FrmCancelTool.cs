using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Asks before a network tool is cancelled while it holds changes not yet confirmed: OK cancels the tool (its
    /// changes are taken back), Cancel keeps it going.
    /// </summary>
    public class FrmCancelTool : Form
    {
        public FrmCancelTool()
        {
            Text = "Cancel tool";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 110);

            Label message = new Label
            {
                Text = "The changes made with the tool are not confirmed. Cancel the tool and take them back?",
                Location = new Point(12, 12),
                Size = new Size(356, 44)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 72), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 72), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { message, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
