using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Asked when several files to import were imported into the model before: lists each file as it is now
    /// and as the earlier import read it. OK imports them again beside the earlier objects, Retry leaves them
    /// unread (the earlier imports are to be removed first), Cancel stops.
    /// </summary>
    public class ImportMultipleFilesValidationForm : Form
    {
        public ImportMultipleFilesValidationForm(List<FileCompareProperties> newFilesProperties, List<FileCompareProperties> readFilesProperties)
        {
            Text = "Files imported before";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Width = 800;
            Height = 360;

            var files = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            files.Columns.Add("File", 140);
            files.Columns.Add("Folder", 220);
            files.Columns.Add("Size (bytes)", 90);
            files.Columns.Add("Changed", 130);
            files.Columns.Add("Imported before from", 200);
            foreach (FileCompareProperties file in newFilesProperties)
            {
                FileCompareProperties read = readFilesProperties?.FirstOrDefault(task => task.FileName == file.FileName);
                files.Items.Add(new ListViewItem(new[] { file.FileName, file.FilePath, file.FileSize, file.FileLastModified, read?.FilePath ?? string.Empty }));
            }

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom };
            var cancel = new Button { AutoSize = true, Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(new Button { AutoSize = true, Text = "Remove the earlier imports first", DialogResult = DialogResult.Retry });
            buttons.Controls.Add(new Button { AutoSize = true, Text = "Import again", DialogResult = DialogResult.OK });

            Controls.Add(files);
            Controls.Add(buttons);
            CancelButton = cancel;
        }
    }
}
