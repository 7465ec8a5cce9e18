/*
 * Builds a fixed-size dialog that reports the counts of an import read: objects with and without
 * an external identifier and identifiers found more than once. Below them it adds a sentence on
 * whether one or several models were read and what happens to attributes of objects already in the
 * model. Then come the show-again check box and the buttons. Every control is placed in a
 * two-column table at its current RowCount, which then grows, so the order of the calls fixes the
 * order of the rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Shown when an import finishes reading and the reader settings ask for it: how many of the objects read
    /// carry an external identifier (feature type, namespace and local id), how many do not, and how many
    /// identifiers were found more than once; OK goes on with the import, Cancel stops it. Whether it is shown
    /// again is chosen here.
    /// </summary>
    public class FeatureComparisonForm : Form
    {
        /// <summary>
        /// Kept as a field so that DoShowMergeDialog can report the user's choice once the dialog
        /// has been closed.
        /// </summary>
        private readonly CheckBox m_ShowMergeDialog;

        public FeatureComparisonForm(int featuresWithId, int featuresWithoutId, int duplicateIds, bool isQuadriImport, bool singleModelRead,
            ImportProcessTaskSerializer.MergeAttributeMethod mergeAttributeMethod)
        {
            Text = "Objects read";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            // Column 0 holds the texts and column 1 the counts; rows are appended by raising
            // RowCount.
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            AddRow(layout, "Objects with an external identifier:", featuresWithId);
            AddRow(layout, "Objects without an external identifier:", featuresWithoutId);
            // Only the wording of this row depends on isQuadriImport (duplicates kept and
            // reported, or removed); the count is shown the same way.
            AddRow(layout, isQuadriImport ? "External identifiers found more than once (kept, reported):" : "External identifiers found more than once (removed):", duplicateIds);
            // The post-increment passes the current row and then grows the count: after the three
            // AddRow calls RowCount is 3, so this label goes into row 3 and RowCount becomes 4.
            layout.Controls.Add(new Label
            {
                AutoSize = true,
                Margin = new Padding(3, 9, 3, 3),
                Text = (singleModelRead ? "One model was read. " : "Several models were read. ")
                    + "Objects already in the model: " + MergeText(mergeAttributeMethod)
            }, 0, layout.RowCount++);
            // RowCount - 1 is the row just filled, so the summary label spans both columns.
            layout.SetColumnSpan(layout.GetControlFromPosition(0, layout.RowCount - 1), 2);

            m_ShowMergeDialog = new CheckBox { AutoSize = true, Checked = true, Text = Resources.ShowMergeOnFinish, Margin = new Padding(3, 9, 3, 3) };
            layout.Controls.Add(m_ShowMergeDialog, 0, layout.RowCount++);
            layout.SetColumnSpan(m_ShowMergeDialog, 2);

            // With right-to-left flow and Cancel added first, Cancel ends up rightmost and OK to
            // its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            layout.Controls.Add(buttons, 0, layout.RowCount++);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>Whether the dialog is shown again when an import of this format finishes.</summary>
        public bool DoShowMergeDialog
        {
            get { return m_ShowMergeDialog.Checked; }
        }

        /// <summary>
        /// The text and its bold count share one row; RowCount is raised only after both are
        /// placed.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, string text, int count)
        {
            layout.Controls.Add(new Label { AutoSize = true, Text = text, Margin = new Padding(3, 6, 3, 3) }, 0, layout.RowCount);
            layout.Controls.Add(new Label { AutoSize = true, Text = count.ToString(), Margin = new Padding(3, 6, 3, 3), Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) }, 1, layout.RowCount);
            layout.RowCount++;
        }

        private static string MergeText(ImportProcessTaskSerializer.MergeAttributeMethod mergeAttributeMethod)
        {
            // Any method other than the two named here falls to the default text, which says
            // attributes are replaced.
            switch (mergeAttributeMethod)
            {
                case ImportProcessTaskSerializer.MergeAttributeMethod.KeepExisting:
                    return "their attributes are kept.";
                case ImportProcessTaskSerializer.MergeAttributeMethod.DeleteExceptExistingGeneric:
                    return "their attributes are replaced, but the generic ones.";
                default:
                    return "their attributes are replaced.";
            }
        }
    }
}
