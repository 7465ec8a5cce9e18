using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Tells the outcome of a server operation (e.g. that a workset is up to date), with the icon of its kind.
    /// </summary>
    public class QuadriDCMMessageDialog : Form
    {
        /// <summary>
        /// The kinds of messages.
        /// </summary>
        public enum QuadriDCMMesage
        {
            Information,
            Warning,
            Error,
        }

        private readonly PictureBox m_Icon;

        /// <param name="message">The message shown.</param>
        public QuadriDCMMessageDialog(string message)
        {
            Text = System.Windows.Forms.Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 110);

            m_Icon = new PictureBox { Location = new Point(12, 12), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.StretchImage };
            var messageLabel = new Label { Text = message, Location = new Point(56, 12), Size = new Size(312, 52) };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(293, 76), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { m_Icon, messageLabel, okButton });
            AcceptButton = okButton;
            MessageState = QuadriDCMMesage.Information;
        }

        /// <summary>
        /// The kind of the message: it sets the icon shown.
        /// </summary>
        public QuadriDCMMesage MessageState
        {
            get { return m_State; }
            set
            {
                m_State = value;
                m_Icon.Image = (value == QuadriDCMMesage.Error ? SystemIcons.Error : value == QuadriDCMMesage.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
            }
        }

        private QuadriDCMMesage m_State;
    }
}
