using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The dialog that edits one attribute value of a rule: a plain value or a regular expression
    /// (/pattern/options), tried on the given sample values by the expression editor. OK keeps the
    /// value only when its expression is valid.
    /// </summary>
    public class EditAttributeValue : Form
    {
        private readonly RegularExpControl m_editor;

        /// <param name="testValues">The values of the model to try the expression on (null for none).</param>
        /// <param name="value">The value to edit.</param>
        public EditAttributeValue(List<string> testValues, AttributeValue value)
        {
            Text = Properties.Resources.EditAttributeValue_Text;
            Width = 560;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;

            m_editor = new RegularExpControl { Dock = DockStyle.Fill };
            m_editor.TestValues = testValues ?? new List<string>();
            m_editor.Value = value;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = Properties.Resources.EditAttributeValue_Cancel, DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Properties.Resources.EditAttributeValue_OK };
            ok.Click += OnOk;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_editor);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The value as edited (read after OK).</summary>
        public AttributeValue EditedValue { get; private set; }

        private void OnOk(object sender, EventArgs e)
        {
            string error = m_editor.IsValid();
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            EditedValue = new AttributeValue(m_editor.Value);
            DialogResult = DialogResult.OK;
        }
    }
}
