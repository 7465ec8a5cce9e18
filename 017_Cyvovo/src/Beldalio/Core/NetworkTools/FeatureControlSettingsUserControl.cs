/*
 * Shows a FeatureControlOptions object's check flags and limits as check boxes and text boxes, and
 * writes them back. The constructor copies the options into the controls. UpdateToOptions copies
 * the controls back into the same options object. In between, the Leave handler rewrites the
 * minimum-length text as a parseable number once focus leaves it. The km difference controls are
 * filled, shown and written back only when the constructor enables them.
 */
#region Using Directives

using System;
using System.Globalization;
using System.Windows.Forms;

using Cyvovo.Core;
using Cyvovo.Core.UI;

#endregion

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    public partial class FeatureControlSettingsUserControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The caller's options object, held by reference; UpdateToOptions changes it in place
        /// rather than returning a new one.
        /// </summary>
        private readonly FeatureControlOptions m_Options;
		/// <summary>
		/// Last minimum length that parsed. The Leave handler restores it when the typed text is
		/// not a number, so it starts as the options value.
		/// </summary>
		private double m_PreviousMinimumLineExtentLength;
        #endregion

        public FeatureControlSettingsUserControl(FeatureControlOptions options, bool enableKmLengthDifCheck = false)
            : base()
        {
            // Checked before InitializeComponent, so a null options fails before any control is
            // built.
            if (options == null) { throw new ArgumentNullException("options"); }

            InitializeComponent();

            m_Options = options;

            m_CheckLineExtentLengthsCheckBox.Checked = m_Options.CheckLineExtentLengths;
            m_CheckOverlappingFeaturesCheckBox.Checked = m_Options.CheckOverlaps;
            // Formatted as F2 in the current UI culture, e.g. 5 becomes "5.00" under en-US;
            // UpdateToOptions parses it back with the same culture.
            m_MinimumLengthTextBox.Text = m_Options.MinimumLineExtentLength.ToString("F2", CultureInfo.CurrentUICulture);
            m_CheckCompleteCoverageCheckBox.Checked = m_Options.CheckCompleteCoverage;
            m_CheckMissingLocationalAttributesCheckBox.Checked = m_Options.CheckMissingLocationalAttributes;
            m_CheckFeatureDatesCheckBox.Checked = m_Options.CheckFeatureDates;

            m_PreviousMinimumLineExtentLength = m_Options.MinimumLineExtentLength;

            // When disabled, the km text box is not filled from the options, and UpdateToOptions
            // does not read it while the check box is hidden.
            if(enableKmLengthDifCheck == true)//for sporseg. different name labels
                {
                m_sporsegMaximumDiffTextbox.Text = m_Options.KmMaximumDifetweenSegmentAndLinkSequence.ToString("F2", CultureInfo.CurrentUICulture); 
                m_KmCheckDiffBetweenSegmentAndLinkSeq.Checked = m_Options.KmCheckDifBetweenSegmentAndLinkSequence;
            }

            m_KmCheckDiffBetweenSegmentAndLinkSeq.Visible = enableKmLengthDifCheck;
            m_kmDifLabel.Visible = enableKmLengthDifCheck;
            m_sporsegMaximumDiffTextbox.Visible = enableKmLengthDifCheck;
        }				       
		
		/// <summary>
		/// Update the options object to match the settings in the control
		/// </summary>
		public void UpdateToOptions()
		{
			m_Options.CheckOverlaps = m_CheckOverlappingFeaturesCheckBox.Checked;
			m_Options.CheckLineExtentLengths = m_CheckLineExtentLengthsCheckBox.Checked;
			// Double.Parse throws FormatException if the text is not a number in the current UI
			// culture.
			m_Options.MinimumLineExtentLength = Double.Parse(m_MinimumLengthTextBox.Text, CultureInfo.CurrentUICulture);
			m_Options.CheckCompleteCoverage = m_CheckCompleteCoverageCheckBox.Checked;
			m_Options.CheckMissingLocationalAttributes = m_CheckMissingLocationalAttributesCheckBox.Checked;
			m_Options.CheckFeatureDates = m_CheckFeatureDatesCheckBox.Checked;

			// The visibility set in the constructor decides whether the km values are written
			// back.
			if(m_KmCheckDiffBetweenSegmentAndLinkSeq.Visible == true)//for sporseg. different name labels
			{
				m_Options.KmMaximumDifetweenSegmentAndLinkSequence = Double.Parse(m_sporsegMaximumDiffTextbox.Text, CultureInfo.CurrentUICulture);
				m_Options.KmCheckDifBetweenSegmentAndLinkSequence = m_KmCheckDiffBetweenSegmentAndLinkSeq.Checked;
			}
		}

        /// <summary>
        /// User leaves minimum length textbox - update the value in the textbox
        /// </summary>
        private void m_MinimumLengthTextBox_Leave(object sender, EventArgs e)
        {
            double minimumLength;
            // Example: typing "3.456" stores 3.456 and shows "3.46"; typing "abc" after a previous
            // value of 2 shows "2.00".
            if (!double.TryParse(m_MinimumLengthTextBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentUICulture, out minimumLength))
            {
                minimumLength = m_PreviousMinimumLineExtentLength;
            }
            else
            {
                m_PreviousMinimumLineExtentLength = minimumLength;
            }

            var formattedValue = minimumLength.ToString("F2", CultureInfo.CurrentUICulture);

            // Assigns the text only when it differs, so an already formatted value is left
            // untouched.
            if (formattedValue != m_MinimumLengthTextBox.Text)
            {
                m_MinimumLengthTextBox.Text = formattedValue;
            }
        }
    }
}
