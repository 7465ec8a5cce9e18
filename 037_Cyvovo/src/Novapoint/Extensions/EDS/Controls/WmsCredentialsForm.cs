/*
 * Modal dialog that asks for a user name and a password; the caller reads Username and Password
 * after ShowDialog returns OK.
 */
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    /// <summary>
    /// Asks for the user name and password a map service requires.
    /// </summary>
    public class WmsCredentialsForm : Form
    {
        #region Fields
        private readonly TextBox m_Username = new TextBox { Left = 100, Top = 12, Width = 180 };
        /// <summary>
        /// The password text is shown masked.
        /// </summary>
        private readonly TextBox m_Password = new TextBox { Left = 100, Top = 40, Width = 180, UseSystemPasswordChar = true };
        #endregion

        #region Constructor
        public WmsCredentialsForm()
        {
            Text = "Credentials";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(295, 105);
            // A button with a DialogResult closes a modal form and makes ShowDialog return that
            // result.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 124, Top = 72 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 205, Top = 72 };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "User name", Left = 12, Top = 15, AutoSize = true }, m_Username,
                new Label { Text = "Password", Left = 12, Top = 43, AutoSize = true }, m_Password, ok, cancel
            });
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Both values are read straight from the text boxes, so they stay available after the
        /// dialog closes, until it is disposed.
        /// </summary>
        public string Username => m_Username.Text;

        public string Password => m_Password.Text;
        #endregion
    }
}
