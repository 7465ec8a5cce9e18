using System;
using System.IO;
using System.Windows.Forms;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Asks for the name of the folder a backup of the model is made in; OK only with a name that can be a folder's.
    /// </summary>
    public class MakeBackupDialog : Form
    {
        private readonly TextBox m_NameTextBox = new TextBox { Width = 320 };
        private readonly Label m_ErrorLabel = new Label { AutoSize = true, ForeColor = System.Drawing.Color.Red };
        private readonly Button m_OkButton = new Button { Text = "OK" };

        public MakeBackupDialog()
        {
            Text = "Make Backup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { AutoSize = true, Text = "Backup name:" });
            layout.Controls.Add(m_NameTextBox);
            layout.Controls.Add(m_ErrorLabel);
            layout.Controls.Add(new FlowLayoutPanel { AutoSize = true, Controls = { m_OkButton, cancelButton } });
            Controls.Add(layout);
            AcceptButton = m_OkButton;
            CancelButton = cancelButton;

            m_NameTextBox.TextChanged += (sender, e) => CheckName(BackupName);
            m_OkButton.Click += (sender, e) =>
            {
                if (CheckName(BackupName))
                {
                    DialogResult = DialogResult.OK;
                }
            };
        }

        /// <summary>
        /// The name of the backup folder.
        /// </summary>
        public string BackupName
        {
            get { return m_NameTextBox.Text.Trim(); }
            set { m_NameTextBox.Text = value; }
        }

        /// <summary>
        /// Tells why <paramref name="name"/> can not be a folder's name (nothing when it can); false then.
        /// </summary>
        private bool CheckName(string name)
        {
            string error = string.Empty;
            if (string.IsNullOrEmpty(name))
            {
                error = Resources.MakeBackupDialog_ErrorMsg_NameMustBeProvided;
            }
            else if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                error = Resources.MakeBackupDialog_ErrorMsg_NameContainsInvalidCharacters;
            }

            m_ErrorLabel.Text = error;
            m_OkButton.Enabled = error.Length == 0;
            return error.Length == 0;
        }
    }
}
