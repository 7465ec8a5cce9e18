/*
 * A dialog for picking the format string of one conversion. It asks Format.ConversionType for the
 * conversion between the two attribute types, which sets the caption and the suggestions in an
 * editable combo box. The box starts with the current format. OK stores the trimmed text in
 * SelectedFormat, while Cancel leaves it at the format passed in.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    /// <summary>
    /// The dialog that picks the format a rule converts a value with between two attribute types (see
    /// <see cref="Format.ConversionType"/>): a .NET format of the number or date (e.g. "0.00", "yyyy-MM-dd"), typed or
    /// picked from those usual for the conversion.
    /// </summary>
    public class FormatForm : Form
    {
        private readonly ComboBox m_format;

        public FormatForm(string format, FeatureCatalog.AttributeTypesRow sourceAttributeType, FeatureCatalog.AttributeTypesRow destinationAttributeType)
        {
            Format.ConversionFormat conversion = Format.ConversionType(sourceAttributeType, destinationAttributeType);
            Text = string.Format("Format: {0}", conversion);
            Width = 360;
            Height = 130;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            // A null format shows as empty text. Any typed text is accepted, not only the listed
            // suggestions.
            m_format = new ComboBox { Dock = DockStyle.Top, Text = format ?? string.Empty };
            switch (conversion)
            {
                case Format.ConversionFormat.String2Date:
                case Format.ConversionFormat.Date2String:
                    m_format.Items.AddRange(new object[] { "yyyy-MM-dd", "dd.MM.yyyy", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss" });
                    break;
                case Format.ConversionFormat.String2Double:
                case Format.ConversionFormat.Double2String:
                case Format.ConversionFormat.Double2Double:
                    m_format.Items.AddRange(new object[] { "0", "0.0", "0.00", "0.000" });
                    break;
                // Every other conversion gets zero-padding patterns; for example "000" writes 7 as
                // "007".
                default:
                    m_format.Items.AddRange(new object[] { "0", "00", "000" });
                    break;
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // The button's DialogResult closes the form after this handler runs, so SelectedFormat
            // is set before ShowDialog returns. The stored text is trimmed.
            ok.Click += (s, e) => SelectedFormat = m_format.Text.Trim();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(m_format);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // Starts as the given format, which may be null or untrimmed, so a cancelled dialog
            // reports it unchanged.
            SelectedFormat = format;
        }

        /// <summary>The format chosen (read after OK).</summary>
        public string SelectedFormat { get; private set; }
    }
}
