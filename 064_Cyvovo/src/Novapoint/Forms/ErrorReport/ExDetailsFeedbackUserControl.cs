using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    /// <summary>
    /// Where the user tells what happened before a failure and picks further files to send with the
    /// report. The text box starts with a hint; <see cref="DetailsTextChanged"/> tells whether the
    /// user wrote anything in its place.
    /// </summary>
    public class ExDetailsFeedbackUserControl : UserControl
    {
        private const string HintText = "Please describe what you were doing when the problem occurred.";

        private readonly TextBox m_DetailsTextBox;
        private readonly ListBox m_FilesListBox;
        private readonly Button m_AddFilesButton;
        private readonly List<string> m_AdditionalFiles = new List<string>();

        public ExDetailsFeedbackUserControl()
        {
            m_DetailsTextBox = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ScrollBars = ScrollBars.Vertical,
                Text = HintText,
                ForeColor = SystemColors.GrayText
            };
            m_DetailsTextBox.Enter += DetailsTextBoxEnter;
            m_DetailsTextBox.TextChanged += (s, e) => DetailsTextChanged = m_DetailsTextBox.Text != HintText && m_DetailsTextBox.Text.Length > 0;

            m_FilesListBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            m_AddFilesButton = new Button { Text = "Attach Files...", AutoSize = true, Dock = DockStyle.Top };
            m_AddFilesButton.Click += AddFilesButtonClick;

            var filesPanel = new Panel { Dock = DockStyle.Right, Width = 160 };
            filesPanel.Controls.Add(m_FilesListBox);
            filesPanel.Controls.Add(m_AddFilesButton);

            Controls.Add(m_DetailsTextBox);
            Controls.Add(filesPanel);
        }

        /// <summary>
        /// The details the user wrote.
        /// </summary>
        public string DetailsText => DetailsTextChanged ? m_DetailsTextBox.Text : string.Empty;

        /// <summary>
        /// Whether the user wrote anything in place of the hint.
        /// </summary>
        public bool DetailsTextChanged { get; private set; }

        /// <summary>
        /// The files the user picked to send with the report.
        /// </summary>
        public IList<string> AdditionalFiles => m_AdditionalFiles;

        private void DetailsTextBoxEnter(object sender, EventArgs e)
        {
            if (DetailsTextChanged)
                return;
            m_DetailsTextBox.Text = string.Empty;
            m_DetailsTextBox.ForeColor = SystemColors.WindowText;
        }

        private void AddFilesButtonClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Multiselect = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                foreach (var file in dialog.FileNames)
                {
                    if (m_AdditionalFiles.Contains(file))
                        continue;
                    m_AdditionalFiles.Add(file);
                    m_FilesListBox.Items.Add(Path.GetFileName(file));
                }
            }
        }
    }
}
