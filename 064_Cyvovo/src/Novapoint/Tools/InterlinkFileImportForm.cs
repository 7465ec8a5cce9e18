/*
 * Builds a dialog that asks for one IFC file path, which is either typed in or picked with a file
 * browser. OK is enabled or disabled again on every change to the path text, by checking whether a
 * file exists there. Browsing writes into the same text box, so it goes through the same check.
 * After the dialog closes, the caller reads the path with getFile.
 */
using System.IO;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Asks for the IFC file the open-file tool imports through the fixed IFC filter: typed or browsed to.
    /// OK is allowed only for a file that exists.
    /// </summary>
    public class InterlinkFileImportForm : Form
    {
        private readonly TextBox m_FileTextBox;

        public InterlinkFileImportForm()
        {
            Text = "Import IFC file";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { AutoSize = true, Text = "File", Anchor = AnchorStyles.Left }, 0, 0);
            m_FileTextBox = new TextBox { Width = 400 };
            layout.Controls.Add(m_FileTextBox, 1, 0);
            var browse = new Button { AutoSize = true, Text = "Browse..." };
            browse.Click += (sender, e) => BrowseFile();
            layout.Controls.Add(browse, 2, 0);

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var cancel = new Button { AutoSize = true, Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Starts disabled because the text box starts empty, and an empty path names no
            // existing file.
            var ok = new Button { AutoSize = true, Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 3);
            // File.Exists is false for empty text, an invalid path or a folder, so OK stays
            // disabled in each of these cases.
            m_FileTextBox.TextChanged += (sender, e) => ok.Enabled = File.Exists(m_FileTextBox.Text);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The file chosen.</summary>
        public string getFile()
        {
            // Returns the text as it stands; it is not checked again, so the file may be gone by
            // the time the caller uses it.
            return m_FileTextBox.Text;
        }

        private void BrowseFile()
        {
            // CheckFileExists makes the browser itself refuse a name that does not exist, and the
            // filter shows only .ifc and .ifcXML files.
            using (var dialog = new OpenFileDialog { Filter = "IFC (*.ifc;*.ifcXML)|*.ifc;*.ifcXML", CheckFileExists = true })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting the text raises TextChanged, which enables OK for the chosen file;
                    // if the browser is cancelled, the earlier text is kept.
                    m_FileTextBox.Text = dialog.FileName;
                }
            }
        }
    }
}
