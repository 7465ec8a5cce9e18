using System;
using System.Drawing;
using System.Windows.Forms;
using structure;

namespace PriveLiaClassLibrary.Forms
{
    /// <summary>
    /// Tells the user of an error from the tunnel structure: what happened, what follows from it,
    /// what to do, and the details.
    /// </summary>
    public class ExceptionForm : Form
    {
        private readonly TextBox m_txtMessage;

        public ExceptionForm()
        {
            Text = "Error";
            ClientSize = new Size(460, 260);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            m_txtMessage = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 12), Size = new Size(436, 200), Text = "An error occurred in the tunnel structure." };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(373, 224), Size = new Size(75, 25) };
            Controls.Add(m_txtMessage);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public void SetException(IStructureExceptionWrapper exception)
        {
            m_txtMessage.Text = exception.What() + Environment.NewLine + Environment.NewLine + exception.Consequences() + Environment.NewLine
                + exception.Solution() + Environment.NewLine + Environment.NewLine + exception.DetailedInformation();
        }

        public void SetException(Exception exception)
        {
            m_txtMessage.Text = exception.Message;
        }

        public void SetException(string message)
        {
            m_txtMessage.Text = message;
        }
    }
}
