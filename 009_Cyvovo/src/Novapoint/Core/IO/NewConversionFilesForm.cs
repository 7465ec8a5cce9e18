/*
 * Builds a modal chooser over the given rules: a details list where each row carries its
 * ConversionFileInfo, a read-only description box and OK and Cancel buttons. Changing the
 * selection enables OK and fills the description. A double-click on a row, or OK, closes the
 * dialog with OK, and the caller then reads SelectedConversionFile.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Lets the user choose one of the conversion rules found for a file: each is shown by its
    /// name, formats and file, its description below the list; OK gives the chosen one.
    /// </summary>
    public class NewConversionFilesForm : Form
    {
        /// <summary>
        /// MultiSelect off keeps at most one row selected, so SelectedConversionFile need only read
        /// the first; HideSelection off keeps the row highlighted while focus is on the buttons.
        /// </summary>
        private readonly ListView m_Rules = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly TextBox m_Description = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
        /// <summary>
        /// Starts disabled until a row is selected; with no Click handler, it closes the modal
        /// dialog through its DialogResult.
        /// </summary>
        private readonly Button m_OK = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false, AutoSize = true };
        private readonly Button m_Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };

        public NewConversionFilesForm(List<ConversionFileInfo> conversionFiles)
        {
            Text = "Conversion rules";
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 420;
            AcceptButton = m_OK;
            CancelButton = m_Cancel;

            m_Rules.Columns.Add("Name", 200);
            m_Rules.Columns.Add("From", 100);
            m_Rules.Columns.Add("To", 100);
            m_Rules.Columns.Add("File", 220);
            foreach (var rule in conversionFiles)
            {
                // The cell texts must follow the order of the four columns above; Tag holds the
                // rule itself, which SelectedConversionFile casts back.
                var item = new ListViewItem(new[] { rule.Name, rule.SourceFormat, rule.DestinationFormat, rule.FullFilename }) { Tag = rule };
                m_Rules.Items.Add(item);
            }
            m_Rules.SelectedIndexChanged += (s, e) =>
            {
                m_OK.Enabled = SelectedConversionFile != null;
                m_Description.Text = SelectedConversionFile?.Description ?? string.Empty;
            };
            m_Rules.DoubleClick += (s, e) =>
            {
                if (SelectedConversionFile != null)
                {
                    // On a modal form, setting DialogResult closes it just as OK does; a
                    // double-click on empty space leaves it open.
                    DialogResult = DialogResult.OK;
                }
            };
            // Preselects the first rule when there is one; with an empty list, OK stays disabled
            // and only Cancel closes.
            if (m_Rules.Items.Count > 0)
            {
                m_Rules.Items[0].Selected = true;
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(m_Cancel);
            buttons.Controls.Add(m_OK);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 3 };
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 70));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 30));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(m_Rules, 0, 0);
            layout.Controls.Add(m_Description, 0, 1);
            layout.Controls.Add(buttons, 0, 2);
            Controls.Add(layout);
        }

        /// <summary>The rule chosen in the list; null while none is.</summary>
        public ConversionFileInfo SelectedConversionFile =>
            m_Rules.SelectedItems.Count > 0 ? (ConversionFileInfo)m_Rules.SelectedItems[0].Tag : null;
    }
}
