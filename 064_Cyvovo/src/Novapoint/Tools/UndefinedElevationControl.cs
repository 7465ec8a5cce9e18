/*
 * Shows three inputs bound to one shared UndefinedElevationOptions and writes edits straight into
 * that object, with no copy and no apply step. The delta and the depth flag are written on every
 * change. The list of undefined elevations is written only when the text box passes validation as
 * it loses focus, so the options never hold a list that failed to parse.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options page of the reader settings that edits an <see cref="UndefinedElevationOptions"/> in place: the
    /// elevations that mean "no elevation" (separated by ';'), the elevation delta, and whether the file holds
    /// depths only.
    /// </summary>
    public class UndefinedElevationControl : UserControl
    {
        private readonly UndefinedElevationOptions m_Options;
        private readonly TextBox m_UndefinedElevation;
        private readonly NumericUpDown m_ElevationDelta;
        private readonly CheckBox m_HasDepthOnly;

        public UndefinedElevationControl(UndefinedElevationOptions options)
        {
            m_Options = options;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
            m_UndefinedElevation = new TextBox { Width = 160 };
            layout.Controls.Add(new Label { AutoSize = true, Text = "Undefined elevations" }, 0, 0);
            layout.Controls.Add(m_UndefinedElevation, 1, 0);
            m_ElevationDelta = new NumericUpDown { DecimalPlaces = 3, Minimum = -100000, Maximum = 100000, Width = 100 };
            layout.Controls.Add(new Label { AutoSize = true, Text = "Elevation delta" }, 0, 1);
            layout.Controls.Add(m_ElevationDelta, 1, 1);
            m_HasDepthOnly = new CheckBox { AutoSize = true, Text = "Depths only" };
            layout.Controls.Add(m_HasDepthOnly, 0, 2);
            layout.SetColumnSpan(m_HasDepthOnly, 2);
            Controls.Add(layout);

            // A null list shows as an empty box. Values are joined in the current culture's number
            // format, so a list of -999 and 9999 shows as "-999;9999".
            m_UndefinedElevation.Text = string.Join(";", (m_Options.UndefinedElevation ?? Enumerable.Empty<double>()).Select(value => value.ToString(CultureInfo.CurrentCulture)));
            // NumericUpDown rejects a Value outside its Minimum and Maximum, so the stored delta
            // is clamped to ±100000 first; a delta of 250000 shows as 100000.
            m_ElevationDelta.Value = (decimal)Math.Max(-100000, Math.Min(100000, m_Options.ElevationDelta));
            m_HasDepthOnly.Checked = m_Options.HasDepthOnly;

            m_UndefinedElevation.Validating += (sender, e) =>
            {
                // Empty parts between ';' are dropped before trimming, so "1;;2" reads as two
                // values, while a part of only spaces trims to empty and fails the parse below.
                var values = m_UndefinedElevation.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(text => text.Trim()).ToList();
                double value;
                // A text that is no number is refused; the focus stays until it is mended.
                e.Cancel = values.Any(text => !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value));
                if (!e.Cancel)
                {
                    // An empty text gives an empty list and passes validation.
                    m_Options.UndefinedElevation = values.Select(text => double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture)).ToList();
                }
            };
            m_ElevationDelta.ValueChanged += (sender, e) => m_Options.ElevationDelta = (double)m_ElevationDelta.Value;
            m_HasDepthOnly.CheckedChanged += (sender, e) => m_Options.HasDepthOnly = m_HasDepthOnly.Checked;
        }
    }
}
