/*
 * Lists the distance and angular units a file format supports and preselects the units chosen
 * before; the drop-down lists accept only listed entries. The constructor wraps both dictionaries
 * in a UnitSelectionOptions and adds a row for each measurement type whose supported units are not
 * null, and AddRow picks that row's preselected item. Nothing is written back while the user
 * picks: UpdateToOptions must be called afterwards to copy the current choices into a format
 * adapter's options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Core.UnitTransformationWrapper;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Settings page of an import or export: the distance and angular units the file is in,
    /// chosen among those the format supports.
    /// </summary>
    public class UnitSelectionControl : UserControl
    {
        private readonly UnitSelectionOptions m_Options;
        private readonly ComboBox m_DistanceComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ComboBox m_AngularComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

        /// <summary>
        /// A unit as a combo box item, shown by its unit text, e.g. "mm".
        /// </summary>
        private class UnitItem
        {
            public UnitItem(ValueType unit, string text)
            {
                Unit = unit;
                Text = text;
            }

            /// <summary>
            /// Kept boxed as ValueType so one item class serves both DistanceType and AngularType;
            /// AddRow compares it with the stored choice by Equals.
            /// </summary>
            public ValueType Unit { get; }

            private string Text { get; }

            public override string ToString()
            {
                return Text;
            }
        }

        public UnitSelectionControl(Dictionary<MeasurementType, List<ValueType>> adapterUnitSettings, Dictionary<MeasurementType, ValueType> selectedUnitSettings)
        {
            // A null adapter dictionary is replaced by an empty one before the options are built;
            // the selected dictionary is passed as given.
            m_Options = new UnitSelectionOptions(adapterUnitSettings ?? new Dictionary<MeasurementType, List<ValueType>>(), selectedUnitSettings);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            Controls.Add(layout);

            var units = new Units();
            // A null list of supported units leaves the row out, so its combo box stays empty and
            // UpdateToOptions writes no entry for that type.
            if (m_Options.SupportedDistanceUnits != null)
            {
                foreach (DistanceType unit in m_Options.SupportedDistanceUnits)
                    m_DistanceComboBox.Items.Add(new UnitItem(unit, units.Distance.GetUnitText(unit)));
                AddRow(layout, "Distance unit:", m_DistanceComboBox, MeasurementType.Distance);
            }
            if (m_Options.SupportedAngularUnits != null)
            {
                foreach (AngularType unit in m_Options.SupportedAngularUnits)
                    m_AngularComboBox.Items.Add(new UnitItem(unit, AngularText(unit)));
                AddRow(layout, "Angular unit:", m_AngularComboBox, MeasurementType.Angular);
            }
        }

        /// <summary>
        /// The name of an angular unit as shown, e.g. "gon".
        /// </summary>
        private static string AngularText(AngularType unit)
        {
            switch (unit)
            {
                case AngularType.Radian: return "rad";
                case AngularType.Degree: return "deg";
                case AngularType.Grad: return "gon";
                case AngularType.MilliGrad: return "mgon";
                case AngularType.Mil: return "mil";
                case AngularType.Minute: return "min";
                case AngularType.Second: return "s";
                case AngularType.DegreeMinuteSecond: return "deg min s";
                case AngularType.DegreeMinute: return "deg min";
                // Any other value is shown as "deg", the same text as Degree.
                default: return "deg";
            }
        }

        private void AddRow(TableLayoutPanel layout, string caption, ComboBox comboBox, MeasurementType measurementType)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(comboBox);

            // The unit chosen before, else the first one the format supports.
            ValueType selected;
            // Setting index 0 first requires the combo box to hold at least one unit; index 0
            // stays selected when no stored unit matches.
            comboBox.SelectedIndex = 0;
            if (m_Options.SelectedAdapterUnits != null && m_Options.SelectedAdapterUnits.TryGetValue(measurementType, out selected))
            {
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    // Boxed enums are equal only when both type and value agree, so a stored unit
                    // equal to the second item selects index 1. The loop does not break, so a
                    // later duplicate wins.
                    if (Equals(((UnitItem)comboBox.Items[i]).Unit, selected))
                        comboBox.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Writes the chosen units into the options' selected adapter units.
        /// </summary>
        public void UpdateToOptions(ref ImExNovapoint.ImExNovapointFormatAdapterOptionsBase options)
        {
            // A null dictionary is replaced by a new one; otherwise the existing dictionary is
            // changed in place. Entries for other measurement types, and for a type with no chosen
            // item, keep their values.
            var selected = options.SelectedAdapterUnits ?? new Dictionary<MeasurementType, ValueType>();
            if (m_DistanceComboBox.SelectedItem is UnitItem distance)
                selected[MeasurementType.Distance] = distance.Unit;
            if (m_AngularComboBox.SelectedItem is UnitItem angular)
                selected[MeasurementType.Angular] = angular.Unit;
            options.SelectedAdapterUnits = selected;
        }
    }
}
