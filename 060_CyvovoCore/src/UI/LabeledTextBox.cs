using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// A text box that shows its heading (e.g. "Search Tasks") in the heading colour while it is
    /// empty, and turns to the error colour while it has an error text. Its text can be read and
    /// written as a number.
    /// </summary>
    public class LabeledTextBox : TextBox
    {
        private readonly Label m_HeadingLabel = new Label();
        private Color m_ErrorColor = Color.LightPink;
        private Color m_NormalBackColor = SystemColors.Window;
        private string m_ErrorText = string.Empty;
        private bool m_SettingErrorColor;

        public LabeledTextBox()
        {
            m_HeadingLabel.AutoSize = false;
            m_HeadingLabel.Dock = DockStyle.Fill;
            m_HeadingLabel.ForeColor = Color.Gray;
            m_HeadingLabel.BackColor = Color.Transparent;
            m_HeadingLabel.Cursor = Cursors.IBeam;
            m_HeadingLabel.Click += (sender, e) => Focus();
            Controls.Add(m_HeadingLabel);
        }

        /// <summary>
        /// The text shown while the box is empty.
        /// </summary>
        public string Heading
        {
            get { return m_HeadingLabel.Text; }
            set
            {
                m_HeadingLabel.Text = value ?? string.Empty;
                UpdateHeading();
            }
        }

        public Color HeadingColor
        {
            get { return m_HeadingLabel.ForeColor; }
            set { m_HeadingLabel.ForeColor = value; }
        }

        /// <summary>
        /// The fault in the text; while it is set the box shows <see cref="ErrorColor"/>.
        /// </summary>
        public string ErrorText
        {
            get { return m_ErrorText; }
            set
            {
                m_ErrorText = value ?? string.Empty;
                UpdateErrorColor();
            }
        }

        public Color ErrorColor
        {
            get { return m_ErrorColor; }
            set
            {
                m_ErrorColor = value;
                UpdateErrorColor();
            }
        }

        /// <summary>The text as a number; 0 when it is not one. Setting the value it already has leaves the text alone.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TextAsDouble
        {
            get { return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value) ? value : 0; }
            set { if (value != TextAsDouble) Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TextAsInt
        {
            get { return TextAsInt32; }
            set { TextAsInt32 = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TextAsInt32
        {
            get { return int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value) ? value : 0; }
            set { if (value != TextAsInt32) Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long TextAsInt64
        {
            get { return long.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var value) ? value : 0; }
            set { if (value != TextAsInt64) Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateHeading();
            base.OnTextChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            if (!m_SettingErrorColor)
                m_NormalBackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        private void UpdateHeading()
        {
            m_HeadingLabel.Visible = TextLength == 0 && m_HeadingLabel.Text.Length > 0;
        }

        private void UpdateErrorColor()
        {
            m_SettingErrorColor = true;
            try
            {
                BackColor = m_ErrorText.Length > 0 ? m_ErrorColor : m_NormalBackColor;
            }
            finally
            {
                m_SettingErrorColor = false;
            }
        }
    }
}
