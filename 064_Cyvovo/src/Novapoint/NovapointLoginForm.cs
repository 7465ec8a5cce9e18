using System;
using System.Drawing;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using log4net;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Asks for the user name and password to log on to a model server; shows which server. Where auto login is
    /// offered and chosen, the user name and password are remembered for that server (encrypted for the current
    /// user) and <see cref="InitUidAndPwd"/> fills them in again.
    /// </summary>
    public class NovapointLoginForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly byte[] s_AdditionalEntropy = Encoding.Unicode.GetBytes("NovapointLoginForm");

        private readonly Label m_ServerLabel;
        private readonly TextBox m_UserNameTextBox;
        private readonly TextBox m_PasswordTextBox;
        private readonly CheckBox m_AutoLoginCheckBox;
        private string m_ExtraTitleText;

        /// <summary>
        /// Constructor
        /// </summary>
        public NovapointLoginForm()
        {
            Text = "Log on";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 160);

            m_ServerLabel = new Label { Location = new Point(12, 10), Size = new Size(296, 20) };
            var userNameLabel = new Label { Text = "User name:", Location = new Point(12, 40), Size = new Size(90, 20) };
            m_UserNameTextBox = new TextBox { Location = new Point(105, 37), Size = new Size(203, 20) };
            var passwordLabel = new Label { Text = "Password:", Location = new Point(12, 68), Size = new Size(90, 20) };
            m_PasswordTextBox = new TextBox { Location = new Point(105, 65), Size = new Size(203, 20), UseSystemPasswordChar = true };
            m_AutoLoginCheckBox = new CheckBox { Text = "Log on automatically", Location = new Point(105, 92), Size = new Size(203, 20) };
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 125), Size = new Size(75, 23) };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(233, 125), Size = new Size(75, 23) };
            okButton.Click += OkButtonClick;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { m_ServerLabel, userNameLabel, m_UserNameTextBox, passwordLabel, m_PasswordTextBox, m_AutoLoginCheckBox, okButton, cancelButton });

            ServerName = string.Empty;
            ServerPort = string.Empty;
            ServerQMMWeb = string.Empty;
        }

        /// <summary>The user name.</summary>
        public string UserName
        {
            get { return m_UserNameTextBox.Text; }
            set { m_UserNameTextBox.Text = value ?? string.Empty; }
        }

        /// <summary>The password.</summary>
        public string Password
        {
            get { return m_PasswordTextBox.Text; }
        }

        /// <summary>Whether the user name may be changed.</summary>
        public bool UserNameTextBoxEnabled
        {
            get { return m_UserNameTextBox.Enabled; }
            set { m_UserNameTextBox.Enabled = value; }
        }

        /// <summary>Whether the user may choose to log on automatically (remember the user name and password).</summary>
        public bool ShowAutoLogin
        {
            get { return m_AutoLoginCheckBox.Visible; }
            set { m_AutoLoginCheckBox.Visible = value; }
        }

        /// <summary>Text added to the title, e.g. the server's name.</summary>
        public string ExtraTitleText
        {
            get { return m_ExtraTitleText; }
            set
            {
                m_ExtraTitleText = value;
                Text = string.IsNullOrEmpty(value) ? "Log on" : "Log on - " + value;
            }
        }

        /// <summary>The server's name.</summary>
        public string ServerName { get; set; }

        /// <summary>The server's port.</summary>
        public string ServerPort { get; set; }

        /// <summary>The server's web application.</summary>
        public string ServerQMMWeb { get; set; }

        /// <summary>Whether the server is reached over SSL.</summary>
        public bool ServerUseSSL { get; set; }

        /// <summary>
        /// Fills in the user name and password remembered for the server, if any.
        /// </summary>
        public void InitUidAndPwd()
        {
            try
            {
                IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                if (!store.FileExists(CredentialsFileName))
                {
                    return;
                }
                using (var stream = new IsolatedStorageFileStream(CredentialsFileName, FileMode.Open, store))
                using (var reader = new BinaryReader(stream))
                {
                    UserName = reader.ReadString();
                    byte[] password = ProtectedData.Unprotect(reader.ReadBytes((int)(stream.Length - stream.Position)), s_AdditionalEntropy, DataProtectionScope.CurrentUser);
                    m_PasswordTextBox.Text = Encoding.Unicode.GetString(password);
                    m_AutoLoginCheckBox.Checked = true;
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("The remembered log on could not be read.", ex);
            }
        }

        /// <summary>
        /// Shows the server the user logs on to.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_ServerLabel.Text = string.Format("{0}://{1}{2}/{3}", ServerUseSSL ? "https" : "http", ServerName,
                string.IsNullOrEmpty(ServerPort) ? "" : ":" + ServerPort, ServerQMMWeb);
            if (!m_UserNameTextBox.Enabled || m_UserNameTextBox.Text.Length > 0)
            {
                ActiveControl = m_PasswordTextBox;
            }
        }

        private string CredentialsFileName
        {
            get { return string.Format("QuadriLogOn_{0}_{1}.dat", ServerName, ServerPort); }
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            if (!ShowAutoLogin)
            {
                return;
            }
            try
            {
                IsolatedStorageFile store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
                if (!m_AutoLoginCheckBox.Checked)
                {
                    if (store.FileExists(CredentialsFileName))
                    {
                        store.DeleteFile(CredentialsFileName);
                    }
                    return;
                }
                using (var stream = new IsolatedStorageFileStream(CredentialsFileName, FileMode.Create, store))
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(UserName);
                    writer.Write(ProtectedData.Protect(Encoding.Unicode.GetBytes(Password), s_AdditionalEntropy, DataProtectionScope.CurrentUser));
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("The log on could not be remembered.", ex);
            }
        }
    }
}
