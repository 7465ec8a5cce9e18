using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Asks whether to cancel a design tool whose options were changed: OK cancels and drops the
    /// changes, Cancel keeps the tool open.
    /// </summary>
    public class QueryCancelForm : Form
    {
        public QueryCancelForm()
        {
            Text = "Cancel";
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            var question = new Label { Text = "The options have been changed. Cancel and lose the changes?", Location = new Point(12, 12), Size = new Size(336, 40) };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 70) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 70) };
            Controls.AddRange(new Control[] { question, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
