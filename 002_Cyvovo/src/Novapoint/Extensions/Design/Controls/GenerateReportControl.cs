/*
 * A Windows Forms dialog that lets the user choose a report category and language from a
 * configuration file, optionally narrow the station range and pick how the report is sectioned,
 * then writes those choices back into the options object it was given. Initialize reads the
 * categories, builds the controls and fills the report list. It hides the station or sectioning
 * rows when the configuration says so and shrinks the dialog by their heights. Station text is
 * shown and parsed in one of three forms: kilometre notation through the railway command,
 * station-equation values, or plain numbers with three decimals. Send copies stations, template
 * path and section mode into the options, while holding Ctrl (when ActiveQAMode is set) turns the
 * help button into a QA button that hands the options, with the QA template, to a caller-supplied
 * callback.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public class GenerateReportControl : Form, IContextHelp
    {
        public Cyvovo.Novapoint.Extensions.Design.Tools.GenerateReportOptions Options
        {
            get { return m_Options; }
        }

        /// <summary>
        /// Supplied by the caller. Its SectionStart and SectionEnd are first the allowed station
        /// range and are overwritten with the user's choice by UpdateStationOptions.
        /// </summary>
        private Cyvovo.Novapoint.Extensions.Design.Tools.GenerateReportOptions m_Options;
        /// <summary>
        /// May be null; kilometre notation is then never used for station text.
        /// </summary>
        private RailwayCmd m_RailwayCommand;
        /// <summary>
        /// May be null; station equations are then never used for station text.
        /// </summary>
        private Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.StationEquationHelper m_staEquationHelper;
        /// <summary>
        /// While false, the next StationText_Changed call only sets it back to true and skips
        /// validation, so text filled in by code is not checked.
        /// </summary>
        private bool m_CheckText;
        private ReportCategories m_Categories;
        private string m_ConfigPath;

        private string m_defaultLanguage;

        /// <summary>
        /// When false, ActiveSummaryOnly forces summary-only output with sectioning and full length
        /// locked.
        /// </summary>
        private bool m_isValidSection;
        /// <summary>
        /// True while the help button shows "QA"; it picks which branch HelpButton_Click takes.
        /// </summary>
        private bool m_isQAMode;
        /// <summary>
        /// Gates the Ctrl key handling; when false, KeyDownPress and KeyUpPress do nothing.
        /// </summary>
        public bool ActiveQAMode { get; set; }
        /// <summary>
        /// m_helpText and the two index fields below are saved by ChangeToQAButton and restored by
        /// ChangeToHelpButton.
        /// </summary>
        private string m_helpText;
        private int m_prevNameIndex;
        private int m_prevLanguageIndex;

        #region IContextHelp Members
        /// <summary>
        /// The help system identifies this dialog by its full type name.
        /// </summary>
        public string ContextHelpID
        {
            get { return this.GetType().FullName; }
        }
        #endregion

        public delegate void RunQAMode(Cyvovo.Novapoint.Extensions.Design.Tools.GenerateReportOptions options);

        /// <summary>
        /// Invoked from HelpButton_Click in QA mode after the station range and QA template are
        /// stored; when null, nothing runs.
        /// </summary>
        public RunQAMode OnRunQAMode { get; set; }

        /// <summary>
        /// Treats the section as valid, so the dialog never starts in summary-only mode.
        /// </summary>
        internal GenerateReportControl(Cyvovo.Novapoint.Extensions.Design.Tools.GenerateReportOptions options
            , string configPath, string configName, string language, RailwayCmd command,
            Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.StationEquationHelper staEquationHelper)
        {
            m_defaultLanguage = language;
            m_Options = options;
            m_RailwayCommand = command;
            m_ConfigPath = configPath;
            m_isValidSection = true;
            m_isQAMode = false;
            m_staEquationHelper = staEquationHelper;
            Initialize(configName);
        }

        /// <summary>
        /// Passing isValidSection false makes ActiveSummaryOnly lock the dialog into summary
        /// output.
        /// </summary>
        internal GenerateReportControl(Cyvovo.Novapoint.Extensions.Design.Tools.GenerateReportOptions options,
            string configPath, string configName, string language, bool isValidSection, RailwayCmd command,
            Cyvovo.Novapoint.Core.Modeler.Quantity.Engine.StationEquationHelper staEquationHelper)
        {
            m_defaultLanguage = language;
            m_Options = options;
            m_RailwayCommand = command;
            m_ConfigPath = configPath;
            m_isValidSection = isValidSection;
            m_isQAMode = false;
            m_staEquationHelper = staEquationHelper;
            Initialize(configName);
        }

        /// <summary>
        /// Order matters: categories are read before the report list is filled, because selecting a
        /// report raises SelectedIndexChanged, which reads them. Each hidden row's height is read
        /// before it is collapsed to zero. With both rows hidden (105 and 110) the minimum height
        /// goes from 445 to 230.
        /// </summary>
        private void Initialize(string configName)
        {
            int l_reduceHeight = 0;
            m_Categories = new ReportCategories();
            m_Categories.ReadFile(System.IO.Path.Combine(m_ConfigPath, configName));
            
            InitializeComponent();
            IntializeReportName();
            if (m_Categories.SectionVisible)
            {
                InitializeTextBox();
                IntializeFullLengthText();
            }
            else
            {
                // Read before HideSection sets this row's height to 0.
                l_reduceHeight += (int)tableLayoutPanelAll.RowStyles[1].Height;
                HideSection();
            }

            if (m_Categories.ReportSectioningVisible)
                IntializeReportSectioning();
            else
            {
                l_reduceHeight += (int)tableLayoutPanelAll.RowStyles[2].Height;
                HideReportSectioning();
            }

            ResizeWidthDialogByCategoryName();
            ResizeHeightDialog(MinimumSize.Height - l_reduceHeight);
            // Runs last so its forced summary-only state overrides what the earlier steps set.
            ActiveSummaryOnly();
        }

        /// <summary>
        /// Method Name:    IntializeReportName
        /// Parameters:     None
        /// Explanation:    Initialize drop down menu for selecting report name
        /// </summary>
        /// 
        private void IntializeReportName()
        {
            //Selecting the default language
            int l_language = 0;
            // Upper-cased before being checked against each category's LanguageSetAsDefault.
            string l_defaultLanguage = m_defaultLanguage.ToUpper();

            for (int i = 0; i < m_Categories.Categories.Count; i++)
            {
                Category category = m_Categories.Categories[i];

                // If several categories match, the last one wins; if none matches, the first
                // category stays selected.
                if (category.LanguageSetAsDefault.Contains(l_defaultLanguage))
                    l_language = i;

                TemplateComboBox.Items.Add(category.Name);
            }

            // Setting the index raises SelectedIndexChanged, which runs IntializeLanguage and
            // fills the language list.
            TemplateComboBox.SelectedIndex = l_language;
        }

        /// <summary>
        /// Method Name:    IntializeLanguage
        /// Parameters:     None
        /// Explanation:    Refresh the drop down menu for language
        /// </summary>
        /// 
        private void IntializeLanguage()
        {
            // Runs on every category change. It adjusts summary and sectioning availability for
            // the category, then refills the languages from the keys of its Reports.
            Category l_category = m_Categories.Categories[TemplateComboBox.SelectedIndex];

            LanguageComboBox.Items.Clear();

            if (!l_category.SummaryEnable)
                SummaryCheckBox.Checked = false;

            SummaryCheckBox.Enabled = l_category.SummaryEnable;

            // Only the disabling case is handled here: the radio buttons are locked with
            // CalculateInterval selected.
            if (!l_category.ReportSectioningEnable)
                EnableAllRadioButtons(
                    l_category.ReportSectioningEnable,
                    GenerateReportOptions.SectionMode.CalculateInterval);

            foreach (System.Collections.Generic.KeyValuePair<string, Report> item in l_category.Reports)
                LanguageComboBox.Items.Add(item.Key);

            // Summary-only rules are applied again after the category-specific states.
            SelecteDefaultLanguage();
            ActiveSummaryOnly();
        }

        /// <summary>
        /// FullLengthText
        /// </summary>
        private void IntializeFullLengthText()
        {
            // Appends the current range to the caption, e.g. " (0.000 - 1250.500)", so it must run
            // after InitializeTextBox. Checking the box raises CheckedChanged when the state
            // changes, which refills and locks the text boxes.
            FullLengthCheckBox.Text += string.Format(" ({0} - {1})", StartTextBox.Text, EndTextBox.Text);
            FullLengthCheckBox.Checked = true;
        }

        /// <summary>
        /// Method Name:    IntializeTextBox
        /// Parameters:     None
        /// Explanation:    Initialize report start and end text box
        /// </summary>
        private void InitializeTextBox()
        {
            string l_startText = "";
            string l_endText = "";
            bool l_isKM = false;
            if (m_RailwayCommand != null)
                l_isKM = m_RailwayCommand.IsKm;

            bool l_hasSTAEquation = false;
            if (m_staEquationHelper != null)
                l_hasSTAEquation = m_staEquationHelper.HasStationEquation();
            // Kilometre notation takes precedence over station equations, and both over plain
            // numbers.
            if (l_isKM)
            {
                l_startText = m_RailwayCommand.StationContinous2Km(m_Options.SectionStart);
                l_endText = m_RailwayCommand.StationContinous2Km(m_Options.SectionEnd);
            }
            else if (l_hasSTAEquation)
            {
                // "F3" formats with the current culture, so 1250.5 shows as "1250.500", or
                // "1250,500" where the comma is the decimal mark.
                l_startText = m_staEquationHelper.GetStaEquation(m_Options.SectionStart).ToString("F3");
                l_endText = m_staEquationHelper.GetStaEquation(m_Options.SectionEnd).ToString("F3");
            }
            else
            {
                l_startText = m_Options.SectionStart.ToString("F3");
                l_endText = m_Options.SectionEnd.ToString("F3");
            }

            /* By default the start and end station now attempt to be read as km,which fails if noncontinuous km
             * is present or no stations at all exist. The m_checktext flag is reportedly slow to change so the
             * handling of km will be done without the text_changed event */
            m_CheckText = false;
            // The flag is cleared before each assignment so the TextChanged raised by code is
            // skipped, not validated.
            StartTextBox.Text = l_startText;
            m_CheckText = false;
            EndTextBox.Text = l_endText;
        }

        private void IntializeReportSectioning()
        {
            // Fixed interval is the default mode. The default interval 10 shows as "10.000", and
            // setting the text runs CheckIntervalText.
            FixedIntervalRadioButton.Checked = true;
            IntervalTextBox.Text = String.Format("{0:F3}", 10);
        }

        private void SelecteDefaultLanguage()
        {
            Category l_categroy = m_Categories.Categories[TemplateComboBox.SelectedIndex];

            // Looks up the key using the default language as given, not upper-cased. If the
            // category lacks it, the first language is selected.
            if (l_categroy.Reports.ContainsKey(m_defaultLanguage))
            {
                for (int i = 0; i < LanguageComboBox.Items.Count; i++)
                {
                    if (LanguageComboBox.Items[i].Equals(m_defaultLanguage))
                    {
                        LanguageComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
                LanguageComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Removes the sectioning group from row 2 and collapses the row to zero height.
        /// </summary>
        private void HideReportSectioning()
        {
            System.Windows.Forms.Control control = tableLayoutPanelAll.GetControlFromPosition(0, 2);
            tableLayoutPanelAll.Controls.Remove(control);
            tableLayoutPanelAll.RowStyles[2].SizeType = SizeType.Absolute;
            tableLayoutPanelAll.RowStyles[2].Height = 0;
        }

        /// <summary>
        /// Removes the station group from row 1 and collapses the row to zero height.
        /// </summary>
        private void HideSection()
        {
            System.Windows.Forms.Control control = tableLayoutPanelAll.GetControlFromPosition(0, 1);
            tableLayoutPanelAll.Controls.Remove(control);
            tableLayoutPanelAll.RowStyles[1].SizeType = SizeType.Absolute;
            tableLayoutPanelAll.RowStyles[1].Height = 0;
        }

        private void ActiveSummaryOnly()
        {
            if (m_isValidSection)
                return;

            Category l_categroy = m_Categories.Categories[TemplateComboBox.SelectedIndex];
            EnableAllRadioButtons(
                false,
                GenerateReportOptions.SectionMode.NoSection);

            if (l_categroy.SummaryEnable)
            {
                SummaryCheckBox.Checked = true;
                SummaryCheckBox.Enabled = false;
                SendButton.Enabled = true;
            }
            else
            {
                SummaryCheckBox.Checked = false;
                SendButton.Enabled = false;
            }

            // With the box disabled, CheckFullLengthOptions decides full length only by comparing
            // the range.
            FullLengthCheckBox.Enabled = false;
        }

        /// <summary>
        /// Measures only the name with the most characters; the first of equal lengths is kept
        /// because of the strict comparison. Returns 0 when there are no categories.
        /// </summary>
        private int WidthOfCatagotyCharacters()
        {
            int l_currentMaximumLength = -99999;
            int numberOfVisibleCharacters = 0;
            foreach (Category item in m_Categories.Categories)
                if (item.Name.Length > l_currentMaximumLength)
                {
                    l_currentMaximumLength = item.Name.Length;
                    numberOfVisibleCharacters = GetScreenSizeOfText(item.Name);
                }

            return numberOfVisibleCharacters;
        }

        /// <summary>
        /// Measures with the report combo box font and rounds up, so 123.2 pixels becomes 124.
        /// </summary>
        private int GetScreenSizeOfText(string text)
        {
            var graphics = this.CreateGraphics();
            var sizeOfString = graphics.MeasureString(text, TemplateComboBox.Font).Width;
            graphics.Dispose();

            return (int)Math.Ceiling(sizeOfString);
        }

        /// <summary>
        /// Grows the minimum width by the shortfall plus a 20-pixel margin. Example: box 160, text
        /// 200 gives 315 + 40 + 20 = 375.
        /// </summary>
        private void ResizeWidthDialogByCategoryName()
        {

            int widthOfCategoy = WidthOfCatagotyCharacters();
            if (TemplateComboBox.Size.Width < widthOfCategoy)
                ResizeWidthDialog(MinimumSize.Width + (widthOfCategoy - TemplateComboBox.Size.Width) + 20);
        }

        /// <summary>
        /// Size is set to the new minimum, so the dialog takes exactly that size.
        /// </summary>
        private void ResizeWidthDialog(int newWidth)
        {
            MinimumSize = new System.Drawing.Size(newWidth, MinimumSize.Height);
            Size = MinimumSize;
        }

        private void ResizeHeightDialog(int newHeight)
        {
            MinimumSize = new System.Drawing.Size(MinimumSize.Width, newHeight);
            Size = MinimumSize;
        }
        #region DialogEventHandlers
        /// <summary>
        /// Stations are updated first, while the options still hold the old range that
        /// CheckFullLengthOptions compares against. The button's DialogResult then closes the
        /// dialog with OK.
        /// </summary>
        public virtual void SendButton_Click(object sender, EventArgs e)
        {
            UpdateStationOptions();
            UpdateTemplateFileOptions();
            UpdateSectionModeOptions();

        }

        /// <summary>
        /// In QA mode it stores the stations and the QA template, runs the callback, and then
        /// restores the help button and the saved selections.
        /// </summary>
        public virtual void HelpButton_Click(object sender, EventArgs e)
        {
            if (!m_isQAMode)
            {
                // Just draw the help, fix for NRSC-273
                HelpUtility.ProcessHelpRequest(this);               
            }
            else
            {
                UpdateStationOptions();
                UpdateQATemplateFileOptions();
                if (OnRunQAMode != null)
                    OnRunQAMode.Invoke(m_Options);
                ChangeToHelpButton();
            }
        }

        /// <summary>
        /// Shared by both station boxes. The text is parsed in the current notation and accepted
        /// only when it lies inside the stored range and start and end differ. Example: range
        /// 0–1000, typing 1200 turns the box red and disables Send.
        /// </summary>
        public virtual void StationText_Changed(object sender, EventArgs e)
        {
            if (!m_CheckText)
            {
                m_CheckText = true;
                return;
            }

            bool l_isKM = false;
            if (m_RailwayCommand != null)
                l_isKM = m_RailwayCommand.IsKm;

            bool l_hasSTAEquation = false;
            if (m_staEquationHelper != null)
                l_hasSTAEquation = m_staEquationHelper.HasStationEquation();

            TextBox l_TextBox = (TextBox)sender;
            bool l_isConvertable = true;
            double l_station = 0;

            // The kilometre path does not report failure, so its text is always treated as
            // convertible.
            if (l_isKM)
                l_station = m_RailwayCommand.StationKM2Continous(l_TextBox.Text);
            else if (l_hasSTAEquation)
            {
                double l_stationKM = 0;
                l_isConvertable = ConvertTo(l_TextBox.Text, out l_stationKM);
                if (l_isConvertable)
                    l_station = m_staEquationHelper.GetStation(l_stationKM);
            }
            else
                l_isConvertable = ConvertTo(l_TextBox.Text, out l_station);

            bool l_checkValue = false;
            // Both bounds are inclusive.
            l_checkValue = l_station >= Options.SectionStart && l_station <= Options.SectionEnd;

            // Rejected when the value is out of range, the two boxes hold identical text, or
            // parsing failed.
            if (!(l_checkValue && !AreSameStations()) || !l_isConvertable)
            {
                l_TextBox.ForeColor = System.Drawing.Color.Red;
                SendButton.Enabled = false;
            }
            else
            {
                l_TextBox.ForeColor = System.Drawing.Color.Black;
                SendButton.Enabled = true;
            }
        }

        public virtual void IntervalText_Changed(object sender, EventArgs e)
        {
            CheckIntervalText();
        }

        /// <summary>
        /// When the box becomes enabled, its contents are validated again.
        /// </summary>
        public virtual void IntervalText_Enabled(object sender, EventArgs e)
        {
            if (IntervalTextBox.Enabled)
                CheckIntervalText();
        }

        private void TemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IntializeLanguage();
        }

        private void SummaryCheckBox_EnabledChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The interval must parse and be above zero. "0", "-5" and "abc" all turn the box red and
        /// disable Send.
        /// </summary>
        private void CheckIntervalText()
        {
            double l_interval;

            if (!ConvertTo(IntervalTextBox.Text, out l_interval) ||
                    l_interval <= 0)
            {
                IntervalTextBox.ForeColor = System.Drawing.Color.Red;
                SendButton.Enabled = false;
            }
            else
            {
                IntervalTextBox.ForeColor = System.Drawing.Color.Black;
                SendButton.Enabled = true;
            }
        }

        private void EnableAllRadioButtons(bool enable,
               GenerateReportOptions.SectionMode mode)
        {
            bool l_enable = !enable;
            CalIntervalRadioButton.Enabled = enable;
            FixedIntervalRadioButton.Enabled = enable;
            NoSectionRadioButton.Enabled = enable;

            if (mode == GenerateReportOptions.SectionMode.CalculateInterval)
                CalIntervalRadioButton.Checked = true;
            else if (mode == GenerateReportOptions.SectionMode.FixedInterval)
                FixedIntervalRadioButton.Checked = true;
            else
                NoSectionRadioButton.Checked = true;
        }

        /// <summary>
        /// Checking restores the full range into the boxes and locks them; unchecking unlocks them
        /// for editing.
        /// </summary>
        private void FullLengthCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool l_isEnable = true;
            if (FullLengthCheckBox.Checked)
            {
                InitializeTextBox();
                l_isEnable = false;
            }

            StartTextBox.Enabled = l_isEnable;
            EndTextBox.Enabled = l_isEnable;
        }

        /// <summary>
        /// Only fixed interval needs the interval box. Send is enabled on every change of the radio
        /// buttons.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            bool l_isEnable = false;
            if (FixedIntervalRadioButton.Checked)
                l_isEnable = true;
            SendButton.Enabled = true;
            IntervalTextBox.Enabled = l_isEnable;
        }

        private void SummaryCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (SummaryCheckBox.Checked)
            {
                EnableAllRadioButtons(
                    false,
                    GenerateReportOptions.SectionMode.NoSection);
            }
            else
            {
                EnableAllRadioButtons(
                    true,
                    GenerateReportOptions.SectionMode.FixedInterval);
            }
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees Ctrl before the focused
        /// control. The m_isQAMode guard stops key auto-repeat from saving the selections again.
        /// </summary>
        private void KeyDownPress(object sender, KeyEventArgs e)
        {
            if (!ActiveQAMode)
                return;

            if (!m_isQAMode && (e.KeyCode == Keys.ControlKey))
                ChangeToQAButton();
        }

        private void KeyUpPress(object sender, KeyEventArgs e)
        {
            if (!ActiveQAMode)
                return;

            if (e.KeyCode == Keys.ControlKey)
                ChangeToHelpButton();
        }

        /// <summary>
        /// The category is restored first and IntializeLanguage is called directly, because setting
        /// an unchanged index raises no SelectedIndexChanged. The language list must be refilled
        /// before its saved index is reapplied.
        /// </summary>
        private void ChangeToHelpButton()
        {
            HelpBtn.Text = m_helpText;
            m_isQAMode = false;
            TemplateComboBox.SelectedIndex = m_prevNameIndex;
            IntializeLanguage();
            LanguageComboBox.SelectedIndex = m_prevLanguageIndex;
            TemplateComboBox.Enabled = true;
            LanguageComboBox.Enabled = true;
        }

        /// <summary>
        /// The current selections are saved, then QA always uses the first category and first
        /// language, and both combo boxes are locked.
        /// </summary>
        private void ChangeToQAButton()
        {
            m_helpText = HelpBtn.Text;
            HelpBtn.Text = "QA";
            m_isQAMode = true;
            m_prevNameIndex = TemplateComboBox.SelectedIndex;
            m_prevLanguageIndex = LanguageComboBox.SelectedIndex;
            TemplateComboBox.SelectedIndex = 0;
            IntializeLanguage();
            LanguageComboBox.SelectedIndex = 0;
            TemplateComboBox.Enabled = false;
            LanguageComboBox.Enabled = false;
        }

        #endregion

        #region DialogHelperMethods

        /// <summary>
        /// Compares raw text, so "500" and "500.000" count as different stations.
        /// </summary>
        private bool AreSameStations()
        {
            return StartTextBox.Text == EndTextBox.Text;
        }

        /// <summary>
        /// Skipped when the station row is hidden, leaving the options unchanged. Text that cannot
        /// be parsed yields 0.
        /// </summary>
        private void UpdateStationOptions()
        {
            if (!m_Categories.SectionVisible)
                return;

            bool l_isKM = false;
            if (m_RailwayCommand != null)
                l_isKM = m_RailwayCommand.IsKm;

            bool l_hasSTAEquation = false;
            if (m_staEquationHelper != null)
                l_hasSTAEquation = m_staEquationHelper.HasStationEquation();

            double l_start = 0;
            double l_end = 0;

            if (l_isKM)
            {
                l_start = m_RailwayCommand.StationKM2Continous(StartTextBox.Text);
                l_end = m_RailwayCommand.StationKM2Continous(EndTextBox.Text);
            }
            else if (l_hasSTAEquation)
            {
                double l_startKM = 0;
                double l_endKM = 0;
                ConvertTo(StartTextBox.Text, out l_startKM);
                ConvertTo(EndTextBox.Text, out l_endKM);
                l_start = m_staEquationHelper.GetStation(l_startKM);
                l_end = m_staEquationHelper.GetStation(l_endKM);
            }
            else
            {
                ConvertTo(StartTextBox.Text, out l_start);
                ConvertTo(EndTextBox.Text, out l_end);
            }

            // Must run before the assignments below, since it compares against the previous range.
            CheckFullLengthOptions(l_start, l_end);
            m_Options.SectionStart = l_start;
            m_Options.SectionEnd = l_end;
        }

        /// <summary>
        /// The report is looked up by the language text. A summary or full template name is chosen
        /// and combined with the configuration folder, e.g. "r.xml" becomes the config path plus
        /// "r.xml".
        /// </summary>
        private void UpdateTemplateFileOptions()
        {
            Category l_category = m_Categories.Categories[TemplateComboBox.SelectedIndex];
            Report l_Report = l_category.Reports[LanguageComboBox.Text];

            if (SummaryCheckBox.Checked)
                m_Options.Template = l_Report.SummaryReportFileName;
            else
                m_Options.Template = l_Report.ReportFileName;

            m_Options.Template = System.IO.Path.Combine(m_ConfigPath,
                 m_Options.Template);
        }

        /// <summary>
        /// Same lookup as UpdateTemplateFileOptions, but always takes the QA template.
        /// </summary>
        private void UpdateQATemplateFileOptions()
        {
            Category l_category = m_Categories.Categories[TemplateComboBox.SelectedIndex];
            Report l_Report = l_category.Reports[LanguageComboBox.Text];
            m_Options.Template = l_Report.QAReportFileName;

            m_Options.Template = System.IO.Path.Combine(m_ConfigPath,
                 m_Options.Template);
        }

        /// <summary>
        /// Skipped when the sectioning row is hidden, so the options keep their earlier mode. An
        /// interval that cannot be parsed is stored as 0.
        /// </summary>
        private void UpdateSectionModeOptions()
        {
            if (!m_Categories.ReportSectioningVisible)
                return;


            if (CalIntervalRadioButton.Checked)
                m_Options.Mode = GenerateReportOptions.SectionMode.CalculateInterval;

            else if (FixedIntervalRadioButton.Checked)
            {
                double l_intervale = 0;
                m_Options.Mode = GenerateReportOptions.SectionMode.FixedInterval;
                ConvertTo(IntervalTextBox.Text, out l_intervale);
                m_Options.FixedInterval = l_intervale;
            }
            else
                m_Options.Mode = GenerateReportOptions.SectionMode.NoSection;
        }

        /// <summary>
        /// Full length when the enabled box is checked, or when the new range is within 0.0001 of
        /// the stored one. Example: stored 0–1000 and entered 0.00005–1000 gives true.
        /// </summary>
        private void CheckFullLengthOptions(double start, double end)
        {
            if (FullLengthCheckBox.Enabled && FullLengthCheckBox.Checked)
                m_Options.FullLength = true;
            else if (IsEqual(m_Options.SectionStart, start) &&
                IsEqual(m_Options.SectionEnd, end))
                m_Options.FullLength = true;
            else
                m_Options.FullLength = false;
        }

        private bool IsEqual(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < 0.0001;
        }

        /// <summary>
        /// Text with a comma has both "." and "," replaced by the culture's currency decimal
        /// separator and is parsed in the current culture. Other text is parsed invariantly. On
        /// failure it retries in the current culture, then with "," and "." swapped. Example in
        /// en-US: "1,234.5" becomes "1.234.5" and fails, then the retry gives 1234.5. Null returns
        /// true with 0; empty text returns false.
        /// </summary>
        private bool ConvertTo(string text, out double result)
        {
            bool l_isConvertable = true;
            result = 0;
            char l_decimalChar = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator[0];
            try
            {
                if (text != null)
                {
                    if (text.Contains(","))
                        result = System.Convert.ToDouble(text.Replace(".", l_decimalChar.ToString()).Replace(",", l_decimalChar.ToString()));
                    else
                        result = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception)
            {
                // Parse attemt of the string to double ran into trouble. Maybe decimal delimiters
                // was confused, attempt swap them to see if it help.
                try
                {
                    result = System.Convert.ToDouble(text);
                }
                catch
                {
                    try
                    {
                        result = System.Convert.ToDouble(text.Replace(",", ";").Replace(".", ",").Replace(";", "."));
                    }
                    catch
                    {
                        l_isConvertable = false;
                    }
                }
            }


            return l_isConvertable;
        }
        #endregion

        #region WindowsFormCode

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows Designer Generated Code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
      
        TableLayoutPanel tableLayoutButton;
        Button HelpBtn;
        /// <summary>
        /// Its DialogResult of OK closes the dialog after SendButton_Click runs; CloseButton does
        /// the same with Cancel.
        /// </summary>
        Button SendButton;
        Button CloseButton;
        TextBox IntervalTextBox;
        RadioButton NoSectionRadioButton;
        RadioButton FixedIntervalRadioButton;
        GroupBox SectioningGroupBox;

        RadioButton CalIntervalRadioButton;
        /// <summary>
        /// InitializeComponent places report options in row 0, stations in row 1, sectioning in row
        /// 2 and buttons in row 3, with heights 110, 105 and 110. HideSection, HideReportSectioning
        /// and Initialize rely on these positions.
        /// </summary>
        TableLayoutPanel tableLayoutPanelAll;
        GroupBox ReportGroupBox;
        CheckBox SummaryCheckBox;
        Label labelLanguage;
        Label labelReport;
        ComboBox LanguageComboBox;
        /// <summary>
        /// Its font and width set how much ResizeWidthDialogByCategoryName widens the dialog.
        /// </summary>
        ComboBox TemplateComboBox;
        GroupBox SectionGroupBox;
        Label EndLabel;
        TextBox EndTextBox;
        Label StartLabel;
        CheckBox FullLengthCheckBox;
        TextBox StartTextBox;
        TableLayoutPanel tableLayoutReportSec;
        TableLayoutPanel tableLayoutReportOptions;
        TableLayoutPanel tableLayoutSection;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(GenerateReportControl));
            tableLayoutButton = new TableLayoutPanel();
            HelpBtn = new Button();
            SendButton = new Button();
            CloseButton = new Button();
            IntervalTextBox = new TextBox();
            NoSectionRadioButton = new RadioButton();
            FixedIntervalRadioButton = new RadioButton();
            SectioningGroupBox = new GroupBox();
            tableLayoutReportSec = new TableLayoutPanel();
            CalIntervalRadioButton = new RadioButton();
            tableLayoutPanelAll = new TableLayoutPanel();
            ReportGroupBox = new GroupBox();
            tableLayoutReportOptions = new TableLayoutPanel();
            labelReport = new Label();
            LanguageComboBox = new ComboBox();
            labelLanguage = new Label();
            TemplateComboBox = new ComboBox();
            SummaryCheckBox = new CheckBox();
            SectionGroupBox = new GroupBox();
            tableLayoutSection = new TableLayoutPanel();
            StartLabel = new Label();
            FullLengthCheckBox = new CheckBox();
            EndTextBox = new TextBox();
            EndLabel = new Label();            
            StartTextBox = new TextBox();
            tableLayoutButton.SuspendLayout();
            SectioningGroupBox.SuspendLayout();
            tableLayoutReportSec.SuspendLayout();
            tableLayoutPanelAll.SuspendLayout();
            ReportGroupBox.SuspendLayout();
            tableLayoutReportOptions.SuspendLayout();
            SectionGroupBox.SuspendLayout();
            tableLayoutSection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutButton
            // 
            resources.ApplyResources(this.tableLayoutButton, "tableLayoutButton");
            tableLayoutButton.ColumnCount = 4;
            tableLayoutButton.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutButton.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
            tableLayoutButton.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 72F));
            tableLayoutButton.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 69F));
            tableLayoutButton.Controls.Add(this.HelpBtn, 3, 0);
            tableLayoutButton.Controls.Add(this.SendButton, 1, 0);
            tableLayoutButton.Controls.Add(this.CloseButton, 2, 0);

            tableLayoutButton.Dock = DockStyle.Fill;
            tableLayoutButton.Location = new System.Drawing.Point(2, 327);
            tableLayoutButton.Margin = new Padding(2, 2, 2, 2);
            tableLayoutButton.RowCount = 1;
            tableLayoutButton.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutButton.Size = new System.Drawing.Size(291, 28);
            // 
            // HelpBtn
            // 
            resources.ApplyResources(this.HelpBtn, "HelpBtn");
            this.HelpBtn.Click += new EventHandler(HelpButton_Click);
            // 
            // SendButton
            // 
            resources.ApplyResources(this.SendButton, "SendButton");
            this.SendButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SendButton.Click += new EventHandler(SendButton_Click);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // IntervalTextBox
            // 
            resources.ApplyResources(this.IntervalTextBox, "IntervalTextBox");
            this.IntervalTextBox.TextChanged += new EventHandler(IntervalText_Changed);
            // 
            // NoSectionRadioButton
            // 
            resources.ApplyResources(this.NoSectionRadioButton, "NoSectionRadioButton");
            this.NoSectionRadioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
            // 
            // FixedIntervalRadioButton
            // 
            resources.ApplyResources(this.FixedIntervalRadioButton, "FixedIntervalRadioButton");
            tableLayoutReportSec.SetColumnSpan(this.FixedIntervalRadioButton, 2);
            this.FixedIntervalRadioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);

            // 
            // SectioningGroupBox
            // 
            resources.ApplyResources(this.SectioningGroupBox, "SectioningGroupBox");
            this.SectioningGroupBox.Controls.Add(this.tableLayoutReportSec);
            this.SectioningGroupBox.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);

            // 
            // tableLayoutReportSec
            // 
            resources.ApplyResources(this.tableLayoutReportSec, "tableLayoutReportSec");
            tableLayoutReportSec.Anchor = (System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right);

            tableLayoutReportSec.ColumnCount = 3;
            tableLayoutReportSec.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutReportSec.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            tableLayoutReportSec.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));

            tableLayoutReportSec.Controls.Add(this.FixedIntervalRadioButton, 0, 0);
            tableLayoutReportSec.Controls.Add(this.CalIntervalRadioButton, 0, 1);
            tableLayoutReportSec.Controls.Add(this.NoSectionRadioButton, 0, 2);
            tableLayoutReportSec.Controls.Add(this.IntervalTextBox, 2, 0);
            tableLayoutReportSec.Location = new System.Drawing.Point(4, 15);
            tableLayoutReportSec.Margin = new Padding(4, 4, 4, 4);
            tableLayoutReportSec.RowCount = 4;
            tableLayoutReportSec.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutReportSec.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutReportSec.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutReportSec.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutReportSec.Size = new System.Drawing.Size(278, 81);
            // 
            // CalIntervalRadioButton
            // 
            resources.ApplyResources(this.CalIntervalRadioButton, "CalIntervalRadioButton");
            tableLayoutReportSec.SetColumnSpan(this.CalIntervalRadioButton, 2);
            this.CalIntervalRadioButton.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
            // 
            // tableLayoutPanelAll
            // 
            resources.ApplyResources(this.tableLayoutPanelAll, "tableLayoutPanelAll");
            tableLayoutPanelAll.ColumnCount = 1;
            tableLayoutPanelAll.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelAll.Controls.Add(this.ReportGroupBox, 0, 0);
            tableLayoutPanelAll.Controls.Add(this.SectionGroupBox, 0, 1);
            tableLayoutPanelAll.Controls.Add(this.SectioningGroupBox, 0, 2);
            tableLayoutPanelAll.Controls.Add(this.tableLayoutButton, 0, 3);

            tableLayoutPanelAll.Dock = DockStyle.Fill;
            tableLayoutPanelAll.Location = new System.Drawing.Point(2, 2);
            tableLayoutPanelAll.Margin = new Padding(2, 2, 2, 2);

            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Absolute, 110F));
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Absolute, 105F));
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Absolute, 110F));
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelAll.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tableLayoutPanelAll.Size = new System.Drawing.Size(295, 362);
            // 
            // ReportGroupBox
            // 
            resources.ApplyResources(this.ReportGroupBox, "ReportGroupBox");
            this.ReportGroupBox.Controls.Add(this.tableLayoutReportOptions);
            this.ReportGroupBox.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);

            // 
            // tableLayoutReportOptions
            // 
            resources.ApplyResources(this.tableLayoutReportOptions, "tableLayoutReportOptions");
            tableLayoutReportOptions.Anchor = (System.Windows.Forms.AnchorStyles.Left
                        | System.Windows.Forms.AnchorStyles.Right);

            tableLayoutReportOptions.ColumnCount = 2;
            
            tableLayoutReportOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
            tableLayoutReportOptions.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            
            tableLayoutReportOptions.Controls.Add(this.labelReport, 0, 0);
            tableLayoutReportOptions.Controls.Add(this.LanguageComboBox, 1, 1);
            tableLayoutReportOptions.Controls.Add(this.labelLanguage, 0, 1);
            tableLayoutReportOptions.Controls.Add(this.TemplateComboBox, 1, 0);
            tableLayoutReportOptions.Controls.Add(this.SummaryCheckBox, 0, 2);
            tableLayoutReportOptions.Location = new System.Drawing.Point(4, 15);
            tableLayoutReportOptions.Margin = new Padding(4, 4, 4, 4);
            tableLayoutReportOptions.RowCount = 4;
            tableLayoutReportOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tableLayoutReportOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tableLayoutReportOptions.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tableLayoutReportOptions.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutReportOptions.Size = new System.Drawing.Size(278, 83);
            // 
            // labelReport
            // 
            resources.ApplyResources(this.labelReport, "labelReport");
            // 
            // LanguageComboBox
            // 
            resources.ApplyResources(this.LanguageComboBox, "LanguageComboBox");
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "labelLanguage");
            // 
            // TemplateComboBox
            // 
            resources.ApplyResources(this.TemplateComboBox, "TemplateComboBox");
            this.TemplateComboBox.SelectedIndexChanged += new EventHandler(TemplateComboBox_SelectedIndexChanged);
            // 
            // SummaryCheckBox
            // 
            resources.ApplyResources(this.SummaryCheckBox, "SummaryCheckBox");
            tableLayoutReportOptions.SetColumnSpan(this.SummaryCheckBox, 2);
            this.SummaryCheckBox.CheckedChanged += new EventHandler(SummaryCheckBox_CheckedChanged);
            this.SummaryCheckBox.EnabledChanged += new EventHandler(SummaryCheckBox_EnabledChanged);
            // 
            // SectionGroupBox
            // 
            resources.ApplyResources(this.SectionGroupBox, "SectionGroupBox");
            this.SectionGroupBox.Controls.Add(this.tableLayoutSection);

            // 
            // tableLayoutSection
            // 
            resources.ApplyResources(this.tableLayoutSection, "tableLayoutSection");
            tableLayoutSection.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom
                        | AnchorStyles.Left | AnchorStyles.Right);

            tableLayoutSection.ColumnCount = 3;
            tableLayoutSection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutSection.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            tableLayoutSection.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutSection.Controls.Add(this.StartLabel, 0, 0);
            tableLayoutSection.Controls.Add(this.FullLengthCheckBox, 0, 2);
            tableLayoutSection.Controls.Add(this.EndTextBox, 2, 1);
            tableLayoutSection.Controls.Add(this.EndLabel, 2, 0);
            tableLayoutSection.Controls.Add(this.StartTextBox, 0, 1);
            
            tableLayoutSection.Location = new System.Drawing.Point(4, 15);
            tableLayoutSection.Margin = new Padding(4, 4, 4, 4);
            tableLayoutSection.RowCount = 4;
            tableLayoutSection.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutSection.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tableLayoutSection.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            tableLayoutSection.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutSection.Size = new System.Drawing.Size(278, 79);

            // 
            // StartLabel
            // 
            resources.ApplyResources(this.StartLabel, "StartLabel");
            // 
            // FullLengthCheckBox
            // 
            resources.ApplyResources(this.FullLengthCheckBox, "FullLengthCheckBox");
            tableLayoutSection.SetColumnSpan(this.FullLengthCheckBox, 3);
            this.FullLengthCheckBox.CheckedChanged += new EventHandler(FullLengthCheckBox_CheckedChanged);
            // 
            // EndTextBox
            // 
            resources.ApplyResources(this.EndTextBox, "EndTextBox");
            this.EndTextBox.TextChanged += new EventHandler(StationText_Changed);
            // 
            // EndLabel
            // 
            resources.ApplyResources(this.EndLabel, "EndLabel");
            // 
            // StartTextBox
            // 
            resources.ApplyResources(this.StartTextBox, "StartTextBox");
            this.StartTextBox.TextChanged += new EventHandler(StationText_Changed);
            // 
            // GenerateReportControl
            // 
            resources.ApplyResources(this, "$this");
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(KeyDownPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(KeyUpPress);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 445);
            this.Controls.Add(this.tableLayoutPanelAll);
            this.Margin = new Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(315, 445);
            this.Padding = new Padding(2, 2, 2, 2);

            this.ShowIcon = false;
            this.KeyPreview = true;
            tableLayoutButton.ResumeLayout(false);
            SectioningGroupBox.ResumeLayout(false);
            tableLayoutReportSec.ResumeLayout(false);
            tableLayoutReportSec.PerformLayout();
            tableLayoutPanelAll.ResumeLayout(false);
            ReportGroupBox.ResumeLayout(false);
            tableLayoutReportOptions.ResumeLayout(false);
            tableLayoutReportOptions.PerformLayout();
            SectionGroupBox.ResumeLayout(false);
            tableLayoutSection.ResumeLayout(false);
            tableLayoutSection.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
