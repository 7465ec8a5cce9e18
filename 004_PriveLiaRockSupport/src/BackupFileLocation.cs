/*
 * A modal dialog whose UseBackupDirectory and BackupDirectory properties are set before it is
 * shown and read after OK. The folder text and browse button are enabled only while the check box
 * is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Asks where the geology editor keeps its emergency backups: whether to keep them and in which
    /// folder. A folder the editor cannot use (GeologyEditingForm.MEBL_CheckDirectoryCandidate) is
    /// refused with the editor's message, and the dialog stays open.
    /// </summary>
    public class BackupFileLocation : Form
    {
        private readonly CheckBox m_chkUse = new CheckBox();
        private readonly TextBox m_txtDirectory = new TextBox();
        private readonly Button m_btnBrowse = new Button();

        public BackupFileLocation()
        {
            Text = "Backup location";
            ClientSize = new Size(440, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            m_chkUse.Text = "Keep emergency backups in this folder";
            m_chkUse.SetBounds(10, 10, 400, 20);
            // Keeps the folder controls in step when the user toggles the check box.
            m_chkUse.CheckedChanged += delegate { m_txtDirectory.Enabled = m_btnBrowse.Enabled = m_chkUse.Checked; };
            m_txtDirectory.SetBounds(10, 38, 380, 22);
            m_btnBrowse.Text = "...";
            m_btnBrowse.SetBounds(400, 37, 30, 24);
            m_btnBrowse.Click += new EventHandler(m_btnBrowse_Click);
            Button ok = new Button { Text = "OK" };
            ok.SetBounds(270, 75, 75, 25);
            // OK has no DialogResult of its own, so the dialog closes only when ok_Click sets one
            // after the folder check passes.
            ok.Click += new EventHandler(ok_Click);
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(355, 75, 75, 25);
            Controls.AddRange(new Control[] { m_chkUse, m_txtDirectory, m_btnBrowse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The editor the backups are for; it checks the folder chosen.
        /// </summary>
        public GeologyEditingForm GeoOwner { get; set; }

        public bool UseBackupDirectory
        {
            get { return m_chkUse.Checked; }
            // The enabled state is also set here because CheckedChanged does not fire when the
            // value is unchanged: setting false on a new dialog would otherwise leave the folder
            // controls enabled.
            set { m_chkUse.Checked = value; m_txtDirectory.Enabled = m_btnBrowse.Enabled = value; }
        }

        public string BackupDirectory
        {
            get { return m_txtDirectory.Text; }
            set { m_txtDirectory.Text = value; }
        }

        private void m_btnBrowse_Click(object sender, EventArgs e)
        {
            // The browser opens at the current folder text and writes back only when the user
            // confirms.
            using (FolderBrowserDialog dlg = new FolderBrowserDialog { SelectedPath = BackupDirectory })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    BackupDirectory = dlg.SelectedPath;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            string message;
            // The folder is checked only when backups are used and an editor is set. A result
            // below zero refuses the folder, and the method returns without closing the dialog.
            if (UseBackupDirectory && GeoOwner != null && GeoOwner.MEBL_CheckDirectoryCandidate(BackupDirectory, "BackupTest.tmp", out message) < 0)
            {
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
