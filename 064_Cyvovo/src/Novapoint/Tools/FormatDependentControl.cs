/*
 * Lets the user edit, in place, the quality attributes that imported geometry gets: a check box
 * for where they come from, then one row per value. The constructor builds every row through
 * AddValue, handing it a setter that writes straight into the shared options object. A row becomes
 * a drop-down of legal values when the project has a value list for it, and otherwise a text box
 * checked as a whole number. There is no copy and no cancel: each change reaches the options as
 * soon as the control reports it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options page of the reader settings that edits a <see cref="FormatDependentOptions"/> in place: where the
    /// quality attributes of the imported geometry come from, and, given by the user, its medium, height
    /// reference and quality (measuring method, accuracy, visibility, tolerance). A value the project defines a
    /// value list for is chosen from that list (its value id is kept); any other is typed.
    /// </summary>
    public class FormatDependentControl : UserControl
    {
        private readonly FormatDependentOptions m_Options;
        private readonly TableLayoutPanel m_Layout;

        public FormatDependentControl(FormatDependentOptions options, ShapeAttributeValueLists valueLists)
        {
            m_Options = options;
            // Stands in an empty set of lists for a missing one, so that reading the list
            // properties below has an object to read from.
            valueLists = valueLists ?? new ShapeAttributeValueLists();

            m_Layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
            // Checked only for UserDefined, so an Undefined origin also shows unchecked; toggling
            // the box writes UserDefined or FormatDefined, never Undefined again.
            var fromUser = new CheckBox { AutoSize = true, Text = "The quality of the geometry is given here", Checked = m_Options.AttributeOrign == ReadOptionsBase.AttributeOrigns.UserDefined };
            fromUser.CheckedChanged += (sender, e) => m_Options.AttributeOrign = fromUser.Checked ? ReadOptionsBase.AttributeOrigns.UserDefined : ReadOptionsBase.AttributeOrigns.FormatDefined;
            // The post-increment places the box in the current last row and grows the count, so
            // the next row goes below it.
            m_Layout.Controls.Add(fromUser, 0, m_Layout.RowCount++);
            m_Layout.SetColumnSpan(fromUser, 2);

            // The target is not nullable, so a cleared value is stored as 0; the accuracy and
            // tolerance rows keep null instead.
            AddValue("Medium", valueLists.MediumValues, m_Options.Medium, value => m_Options.Medium = value ?? 0);
            AddValue("Height reference", valueLists.HeightRefValues, m_Options.HeightReference, value => m_Options.HeightReference = value ?? 0);
            AddValue("Measuring method", valueLists.QualityMethodValues, m_Options.HorizontalMeasureMethod, value => m_Options.HorizontalMeasureMethod = value ?? 0);
            AddValue("Accuracy", valueLists.QualityAccuracyValues, m_Options.HorizontalAccuracy, value => m_Options.HorizontalAccuracy = value);
            AddValue("Visibility", valueLists.QualityVisibilityValues, m_Options.Visibility, value => m_Options.Visibility = value ?? 0);

            // Only records the flag; the height rows below stay editable whether it is checked or
            // not.
            var sameAsHorizontal = new CheckBox { AutoSize = true, Text = "Height quality as in plan", Checked = m_Options.VerticalSameAsHorizontal };
            sameAsHorizontal.CheckedChanged += (sender, e) => m_Options.VerticalSameAsHorizontal = sameAsHorizontal.Checked;
            m_Layout.Controls.Add(sameAsHorizontal, 0, m_Layout.RowCount++);
            m_Layout.SetColumnSpan(sameAsHorizontal, 2);

            AddValue("Measuring method, height", valueLists.QualityMethodHeightValues, m_Options.VerticalMeasureMethod, value => m_Options.VerticalMeasureMethod = value ?? 0);
            AddValue("Accuracy, height", valueLists.QualityAccuracyHeightValues, m_Options.VerticalAccuracy, value => m_Options.VerticalAccuracy = value);
            AddValue("Tolerance", valueLists.QualityToleranceValues, m_Options.Tolerance, value => m_Options.Tolerance = value);
            Controls.Add(m_Layout);
        }

        /// <summary>One row: the value list's values to choose from, or a text box where there is no list (empty: no value).</summary>
        private void AddValue(string caption, QuadriAttributeType valueList, long? value, Action<long?> setValue)
        {
            // Reads RowCount without incrementing it; the value control added next increments it,
            // so the label and the value share one row.
            m_Layout.Controls.Add(new Label { AutoSize = true, Text = caption }, 0, m_Layout.RowCount);
            if (valueList != null && valueList.LegalValues != null && valueList.LegalValues.Count > 0)
            {
                var values = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
                values.Items.AddRange(valueList.LegalValues.Cast<object>().ToArray());
                // When the value is null or matches no legal id, FirstOrDefault yields null and
                // nothing is selected; the handler is attached afterwards, so this initial
                // selection writes nothing back.
                values.SelectedItem = valueList.LegalValues.FirstOrDefault(legal => value.HasValue && legal.Id == value.Value);
                values.SelectedIndexChanged += (sender, e) => setValue((values.SelectedItem as QuadriEnumValue)?.Id);
                m_Layout.Controls.Add(values, 1, m_Layout.RowCount++);
                return;
            }

            var text = new TextBox { Width = 100, Text = value.HasValue ? value.Value.ToString() : string.Empty };
            text.Validating += (sender, e) =>
            {
                long typed;
                // Runs when focus leaves the box: for example "12a", or a number too large for a
                // long, fails TryParse and cancels, which keeps focus in the box; empty text
                // passes.
                e.Cancel = text.Text.Length > 0 && !long.TryParse(text.Text, out typed);
                if (!e.Cancel)
                {
                    // Empty text hands null to the setter, which the non-nullable fields turn into
                    // 0.
                    setValue(text.Text.Length > 0 ? long.Parse(text.Text) : (long?)null);
                }
            };
            m_Layout.Controls.Add(text, 1, m_Layout.RowCount++);
        }
    }
}
