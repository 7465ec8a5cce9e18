using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Options page of the reader settings that edits a <see cref="LifeCycleStateOptions"/> in place: whether
    /// the imported objects exist, their phase (design or existing), and the dates they are valid from and,
    /// when set, until.
    /// </summary>
    public class LifeCycleStateControl : UserControl
    {
        /// <summary>
        /// The ids the options hold for the two phases, in the order of the phase value list: design, then
        /// existing.
        /// </summary>
        public static readonly string[] PhasePIDs = { "DESIGN", "EXISTING" };

        private readonly LifeCycleStateOptions m_Options;
        private readonly CheckBox m_FeatureExistance;
        private readonly RadioButton m_Design;
        private readonly RadioButton m_Existing;
        private readonly DateTimePicker m_StartDate;
        private readonly CheckBox m_IsEndDateSet;
        private readonly DateTimePicker m_EndDate;

        public LifeCycleStateControl(LifeCycleStateOptions options)
        {
            m_Options = options;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
            m_FeatureExistance = new CheckBox { AutoSize = true, Text = "The objects exist" };
            layout.Controls.Add(m_FeatureExistance, 0, 0);
            layout.SetColumnSpan(m_FeatureExistance, 2);

            m_Design = new RadioButton { AutoSize = true, Text = PhaseText(0, Resources.LifeCycleDesign) };
            m_Existing = new RadioButton { AutoSize = true, Text = PhaseText(1, Resources.LifeCycleExist) };
            layout.Controls.Add(m_Design, 0, 1);
            layout.Controls.Add(m_Existing, 1, 1);

            m_StartDate = new DateTimePicker { Format = DateTimePickerFormat.Short, MinDate = LifeCycleStateOptions.DefaultStartDate };
            layout.Controls.Add(new Label { AutoSize = true, Text = "Valid from" }, 0, 2);
            layout.Controls.Add(m_StartDate, 1, 2);

            m_IsEndDateSet = new CheckBox { AutoSize = true, Text = "Valid until" };
            m_EndDate = new DateTimePicker { Format = DateTimePickerFormat.Short };
            layout.Controls.Add(m_IsEndDateSet, 0, 3);
            layout.Controls.Add(m_EndDate, 1, 3);
            Controls.Add(layout);

            PopulatePage();

            m_FeatureExistance.CheckedChanged += (sender, e) => m_Options.FeatureExistance = m_FeatureExistance.Checked;
            m_Design.CheckedChanged += (sender, e) => { if (m_Design.Checked) m_Options.Phase = PhasePIDs[0]; };
            m_Existing.CheckedChanged += (sender, e) => { if (m_Existing.Checked) m_Options.Phase = PhasePIDs[1]; };
            m_StartDate.ValueChanged += (sender, e) => m_Options.StartDate = m_StartDate.Value.Date;
            m_IsEndDateSet.CheckedChanged += (sender, e) =>
            {
                m_Options.IsEndDateSet = m_IsEndDateSet.Checked;
                m_EndDate.Enabled = m_IsEndDateSet.Checked;
            };
            m_EndDate.ValueChanged += (sender, e) => m_Options.EndDate = m_EndDate.Value.Date;
        }

        /// <summary>Shows the values the options hold; a phase that is neither id checks no phase.</summary>
        public void PopulatePage()
        {
            m_FeatureExistance.Checked = m_Options.FeatureExistance;
            m_Design.Checked = m_Options.Phase == PhasePIDs[0];
            m_Existing.Checked = m_Options.Phase == PhasePIDs[1];
            m_StartDate.Value = m_Options.StartDate < LifeCycleStateOptions.DefaultStartDate ? LifeCycleStateOptions.DefaultStartDate : m_Options.StartDate;
            m_IsEndDateSet.Checked = m_Options.IsEndDateSet;
            m_EndDate.Value = m_Options.EndDate;
            m_EndDate.Enabled = m_Options.IsEndDateSet;
        }

        /// <summary>The phase's name in the options' phase value list, or the given text where the list has none.</summary>
        private string PhaseText(int index, string text)
        {
            return m_Options.PhaseValueList != null && m_Options.PhaseValueList.Count > index ? m_Options.PhaseValueList[index] : text;
        }
    }
}
