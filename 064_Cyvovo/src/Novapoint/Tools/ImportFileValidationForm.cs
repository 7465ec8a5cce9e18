/*
 * Builds a modal dialog that puts the file now being imported beside the record of its earlier
 * import, row by row in a three-column table. The caller reads the button pressed from the dialog
 * result. When there is no earlier record, its column stays empty.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Asked when a file to import was imported into the model before: shows the file as it is now and as the
    /// earlier import read it. OK imports it again beside the earlier objects, Retry leaves it unread (the
    /// earlier import is to be removed first), Cancel stops.
    /// </summary>
    public class ImportFileValidationForm : Form
    {
        public ImportFileValidationForm(FileCompareProperties newFileProperties, FileCompareProperties readFileProperties)
        {
            // The title names the file, since the table shows only its folder, size and change
            // time.
            Text = newFileProperties.FileName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            // Grows and shrinks the dialog to fit the labels, so long paths widen it rather than
            // being cut off.
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var layout = new TableLayoutPanel { ColumnCount = 3, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(new Label { AutoSize = true, Text = "The file was imported before:" }, 0, 0);
            // Fetches the heading label just added at cell (0,0) so it can span all three columns.
            layout.SetColumnSpan(layout.GetControlFromPosition(0, 0), 3);
            layout.Controls.Add(new Label { AutoSize = true, Text = "Importing now" }, 1, 1);
            layout.Controls.Add(new Label { AutoSize = true, Text = "Imported before" }, 2, 1);
            // The `?.` passes null when there is no earlier record, and AddRow turns that into an
            // empty label.
            AddRow(layout, 2, "Folder", newFileProperties.FilePath, readFileProperties?.FilePath);
            AddRow(layout, 3, "Size (bytes)", newFileProperties.FileSize, readFileProperties?.FileSize);
            AddRow(layout, 4, "Changed", newFileProperties.FileLastModified, readFileProperties?.FileLastModified);

            // Right-to-left flow puts the first button added, Cancel, furthest right, so on screen
            // the order is Import again, Remove, Cancel.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var cancel = new Button { AutoSize = true, Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(new Button { AutoSize = true, Text = "Remove the earlier import first", DialogResult = DialogResult.Retry });
            buttons.Controls.Add(new Button { AutoSize = true, Text = "Import again", DialogResult = DialogResult.OK });
            layout.Controls.Add(buttons, 0, 5);
            layout.SetColumnSpan(buttons, 3);

            Controls.Add(layout);
            // Escape closes the dialog with Cancel, the same result as the Cancel button.
            CancelButton = cancel;
        }

        private static void AddRow(TableLayoutPanel layout, int row, string caption, string now, string before)
        {
            // Caption in column 0, current value in column 1, earlier value in column 2; null
            // texts show as empty labels.
            layout.Controls.Add(new Label { AutoSize = true, Text = caption }, 0, row);
            layout.Controls.Add(new Label { AutoSize = true, Text = now ?? string.Empty }, 1, row);
            layout.Controls.Add(new Label { AutoSize = true, Text = before ?? string.Empty }, 2, row);
        }
    }
}
