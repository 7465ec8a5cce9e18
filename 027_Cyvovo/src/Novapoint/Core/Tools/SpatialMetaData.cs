using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Core.Tools
{
    /// <summary>
    /// The spatial metadata page of a design task's settings: the phase the task gives the features it makes
    /// and, where the task has one, their medium (one of the model's medium values, see <see cref="MediumWrapper"/>).
    /// </summary>
    public class SpatialMetaData : UserControl
    {
        private readonly ComboBox m_MediumBox;
        private readonly ComboBox m_PhaseBox;
        private readonly int m_Medium;

        /// <summary>
        /// Creates the page showing <paramref name="medium"/> and <paramref name="phase"/> selected.
        /// </summary>
        /// <param name="mediums">The medium values to choose from.</param>
        /// <param name="medium">The id of the medium selected (kept when it is none of <paramref name="mediums"/>).</param>
        /// <param name="phase">The phase selected (its description); an unknown phase is added to the list.</param>
        /// <param name="showMedium">True when the task has a medium to choose.</param>
        public SpatialMetaData(List<QuadriEnumValue> mediums, int medium, string phase, bool showMedium)
        {
            m_Medium = medium;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };

            m_PhaseBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            foreach (QuadriPhaseAttributeEnumType value in Enum.GetValues(typeof(QuadriPhaseAttributeEnumType)))
                m_PhaseBox.Items.Add(EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(value));
            if (!string.IsNullOrEmpty(phase) && !m_PhaseBox.Items.Contains(phase))
                m_PhaseBox.Items.Add(phase);
            m_PhaseBox.SelectedItem = string.IsNullOrEmpty(phase) ? null : phase;
            layout.Controls.Add(new Label { Text = "Phase", AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(m_PhaseBox);

            m_MediumBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
            foreach (QuadriEnumValue value in mediums ?? new List<QuadriEnumValue>())
            {
                m_MediumBox.Items.Add(value);
                if (value.Id == medium)
                    m_MediumBox.SelectedItem = value;
            }
            if (showMedium)
            {
                layout.Controls.Add(new Label { Text = "Medium", AutoSize = true, Anchor = AnchorStyles.Left });
                layout.Controls.Add(m_MediumBox);
            }
            Controls.Add(layout);
        }

        /// <summary>
        /// The phase selected (its description), or an empty string when none is.
        /// </summary>
        public string SelectedPhase
        {
            get { return m_PhaseBox.SelectedItem as string ?? string.Empty; }
        }

        /// <summary>
        /// The id of the medium selected, or the one the page was given when none is.
        /// </summary>
        public int SelectedMedium
        {
            get
            {
                QuadriEnumValue value = m_MediumBox.SelectedItem as QuadriEnumValue;
                return null == value ? m_Medium : value.Id;
            }
        }

        /// <summary>
        /// The text of the medium selected, or an empty string when none is.
        /// </summary>
        public string SelectedMediumText
        {
            get
            {
                QuadriEnumValue value = m_MediumBox.SelectedItem as QuadriEnumValue;
                return null == value ? string.Empty : value.Description;
            }
        }
    }
}
