/*
 * Lists the worksets' model files, newest first, for the user to pick one to open. The caller sets
 * Filenames before showing the form modally. Open or a double-click on the one selected row closes
 * it with OK, and SelectedFile then gives the full path kept in that row's Tag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Lets the user pick one of the worksets downloaded from the servers to open: each shown by its name, its folder
    /// and when it was last changed.
    /// </summary>
    public class OpenServerWorksetForm : Form
    {
        private readonly ListView m_List;
        private readonly Button m_OkButton;

        public OpenServerWorksetForm()
        {
            Text = "Open Workset";
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(560, 320);

            m_List = new ListView
            {
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HideSelection = false,
                Location = new Point(12, 12),
                Size = new Size(536, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            m_List.Columns.Add("Workset", 160);
            m_List.Columns.Add("Folder", 250);
            m_List.Columns.Add("Changed", 120);
            // Open is enabled only while exactly one row is selected. The handler reads m_OkButton
            // when the selection changes, so the assignment to it below comes first.
            m_List.SelectedIndexChanged += (sender, e) => m_OkButton.Enabled = m_List.SelectedItems.Count == 1;
            // A double-click on a row closes the form with OK, as Open does, but only when exactly
            // one row is selected.
            m_List.DoubleClick += (sender, e) =>
            {
                if (m_List.SelectedItems.Count == 1)
                {
                    DialogResult = DialogResult.OK;
                }
            };

            m_OkButton = new Button { Text = "Open", DialogResult = DialogResult.OK, Enabled = false, Location = new Point(392, 285), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(473, 285), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { m_List, m_OkButton, cancelButton });
            AcceptButton = m_OkButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The worksets' model files offered, newest first.
        /// </summary>
        public List<string> Filenames
        {
            set
            {
                m_List.Items.Clear();
                // Rows are sorted by each file's last write time, descending. A file changed
                // yesterday comes before one changed last week.
                foreach (var file in value.Select(name => new FileInfo(name)).OrderByDescending(file => file.LastWriteTime))
                {
                    // The full path goes in Tag, which SelectedFile returns. The shown name drops
                    // the extension and folder, so two worksets with the same name differ only in
                    // the Folder column.
                    var item = new ListViewItem(Path.GetFileNameWithoutExtension(file.Name)) { Tag = file.FullName };
                    item.SubItems.Add(file.DirectoryName);
                    // The "g" format is the current culture's short date and time.
                    item.SubItems.Add(file.LastWriteTime.ToString("g"));
                    m_List.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The model file of the workset picked; null when none is.
        /// </summary>
        public string SelectedFile => m_List.SelectedItems.Count == 1 ? (string)m_List.SelectedItems[0].Tag : null;
    }
}
