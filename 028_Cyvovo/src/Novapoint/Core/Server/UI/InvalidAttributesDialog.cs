using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Tells why the server refused a share for invalid attribute values: the server's message and the log it wrote
    /// of the values (each out of its allowed range or sum).
    /// </summary>
    public class InvalidAttributesDialog : Form
    {
        private readonly Label m_Message = new Label { Dock = DockStyle.Top, Height = 48 };
        private readonly TextBox m_Log = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public InvalidAttributesDialog()
        {
            Text = "Invalid attribute values";
            ClientSize = new Size(560, 360);
            StartPosition = FormStartPosition.CenterParent;
            var close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_Log);
            Controls.Add(m_Message);
            Controls.Add(close);
            AcceptButton = close;
        }

        /// <param name="logFileName">The server's log of the invalid values.</param>
        /// <param name="message">Why the server refused the share.</param>
        public void Init(string logFileName, string message)
        {
            m_Message.Text = message;
            m_Log.Text = File.Exists(logFileName) ? File.ReadAllText(logFileName) : logFileName;
        }
    }
}
