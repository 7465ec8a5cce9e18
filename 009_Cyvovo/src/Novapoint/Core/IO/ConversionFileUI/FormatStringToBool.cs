using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The dialog that sets the texts a rule reads as true and as false when it converts a text to a boolean; the
    /// format holds them as "true text|false text".
    /// </summary>
    public class FormatStringToBool : Form
    {
        private readonly TextBox m_true;
        private readonly TextBox m_false;

        public FormatStringToBool(string format)
            : this(format, "Texts read as true and false")
        {
        }

        protected FormatStringToBool(string format, string caption)
        {
            Text = caption;
            Width = 360;
            Height = 160;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            string[] texts = (format ?? string.Empty).Split('|');
            m_true = new TextBox { Text = texts.Length == 2 ? texts[0] : "true" };
            m_false = new TextBox { Text = texts.Length == 2 ? texts[1] : "false" };
            var fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            fields.Controls.Add(new Label { Text = "True", AutoSize = true }, 0, 0);
            fields.Controls.Add(m_true, 1, 0);
            fields.Controls.Add(new Label { Text = "False", AutoSize = true }, 0, 1);
            fields.Controls.Add(m_false, 1, 1);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += (s, e) => Format = m_true.Text.Trim() + "|" + m_false.Text.Trim();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(fields);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Format = format;
        }

        /// <summary>The format as "true text|false text" (read after OK).</summary>
        public string Format { get; private set; }
    }
}
