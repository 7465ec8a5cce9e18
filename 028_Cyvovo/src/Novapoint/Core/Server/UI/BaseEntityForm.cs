using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Edits a server connection (its alias, server, port, web application, user, proxy, sign-in) and saves it as a
    /// connection file of the server connections folder, named after its alias; the server explorers then show it.
    /// </summary>
    class BaseEntityForm : Form
    {
        private readonly PropertyGrid m_Properties = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private ServerItemProperties m_Connection = new ServerItemProperties();
        private string m_FileName;

        public BaseEntityForm()
        {
            Text = "Server connection";
            ClientSize = new Size(440, 420);
            StartPosition = FormStartPosition.CenterParent;
            HelpButton = true;
            MinimizeBox = MaximizeBox = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += (sender, e) =>
            {
                if (Save())
                {
                    DialogResult = DialogResult.OK;
                }
            };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(m_Properties);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            m_Properties.SelectedObject = m_Connection;
        }

        /// <summary>Edits the connection of this connection file.</summary>
        protected void LoadConnection(string fileName)
        {
            using (var serverXml = new ServerXml())
            {
                m_Connection = serverXml.LoadAsProperties(fileName);
            }
            m_FileName = fileName;
            m_Properties.SelectedObject = m_Connection;
        }

        /// <summary>The connection as edited.</summary>
        internal ServerItemProperties Connection => m_Connection;

        /// <summary>
        /// Saves the connection to the file named after its alias (a renamed connection's old file goes); false when
        /// it has no alias or server, or another connection has that alias.
        /// </summary>
        internal bool Save()
        {
            if (string.IsNullOrWhiteSpace(m_Connection.Alias) || string.IsNullOrWhiteSpace(m_Connection.ServerName))
            {
                MessageBox.Show(this, "A connection needs an alias and a server.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Directory.CreateDirectory(Utilities.ServerConnectionsFolder);
            string fileName = Path.Combine(Utilities.ServerConnectionsFolder, m_Connection.Alias.Trim() + ServerXml.FileExtension);
            bool renamed = m_FileName != null && !string.Equals(Path.GetFullPath(m_FileName), Path.GetFullPath(fileName), System.StringComparison.OrdinalIgnoreCase);
            if ((m_FileName == null || renamed) && File.Exists(fileName))
            {
                MessageBox.Show(this, string.Format("A connection named '{0}' exists already.", m_Connection.Alias), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            using (var serverXml = new ServerXml())
            {
                serverXml.Save(m_Connection, fileName);
            }
            if (renamed)
            {
                File.Delete(m_FileName);
            }
            m_FileName = fileName;
            ServerModelManager.Instance.LoadServerEntities();
            return true;
        }
    }
}
