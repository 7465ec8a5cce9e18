/*
 * Shows a modal dialog that compares a source and a target coordinate reference system, lets the
 * user choose how to go on, and reports that choice back. The constructor fills four read-only
 * boxes with horizontal and vertical CRS text from FormatCrsStrings and colours differences red.
 * PopulateForm then uses the variant code to set the heading, the description and up to three
 * option controls, and attaches one click handler to each. Each handler stores an Option in
 * m_OptionSelected and sets DialogResult to OK, which ends ShowDialog, and the caller then reads
 * OptionSelected. The OK button and the Enter key share the first option's handler, and hovering
 * either other option disables OK.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Novapoint.Tools
{
    public partial class NewCrsValidationForm : Form, IContextHelp
    {
        /// <summary>
        /// Choices the dialog hands back through OptionSelected. Several variants map different
        /// button texts onto the same value; for example, both the cancel handler and the skip
        /// handler yield CancelImport.
        /// </summary>
        public enum Option
        {
            ViewDataOnly,
            TransformData,
            TransformNow,
            SetSourceToTarget,
            SetSourceToOther,
            CancelImport,
            ContinueImport,
            SetFilesToOther,
            KeepFilesCrs,
            RetryCrsSelect
        };

        /// <summary>
        /// Created in PopulateForm rather than in the designer, and docked to fill the matching
        /// designer panel. Option 1 is also the default action tied to the OK button.
        /// </summary>
        private GradientBackgroundUserControl3 m_Option1Button;
        private GradientBackgroundUserControl3 m_Option2Button;
        private GradientBackgroundUserControl3 m_Option3Button;
        /// <summary>
        /// Single-letter code from the caller, "A" to "I", that PopulateForm switches on. It is
        /// also passed to ReadMoreForm so the explanation matches the dialog.
        /// </summary>
        private string m_DialogVariant;
        /// <summary>
        /// Stays at its default, ViewDataOnly (the first enum value), until a click handler assigns
        /// it. A dialog closed in any other way therefore still reports ViewDataOnly.
        /// </summary>
        private Option m_OptionSelected;

        /// <summary>
        /// Returns the (horizontal, vertical) display strings for one CRS. Each part prefers the
        /// text of the looked-up info object. With no info, an id of 0 shows only the unknown-CRS
        /// text and any other id is prefixed: ProjectedCrsId 1234 with no projection info gives
        /// "1234: " followed by the unknown-CRS text.
        /// </summary>
        private static Tuple<string, string> FormatCrsStrings(Cyvovo.Core.CoordinateOperations.ICrsData crs)
        {
            var info = crs.GetInfo();
            string h;
            // The null-conditional covers both GetInfo returning null and info that has no
            // projection part.
            if (info?.Projection != null)
                h = info.Projection.ToString();
            else if (crs.ProjectedCrsId == 0)
                h = Properties.Resources.UnknownCrs;
            else
                h = $"{crs.ProjectedCrsId}: {Properties.Resources.UnknownCrs}";

            string v;
            if (info?.Vertical != null)
                v = info.Vertical.ToString();
            else if (crs.VerticalCrsId == 0)
                v = Properties.Resources.UnknownCrs;
            else
                v = $"{crs.VerticalCrsId}: {Properties.Resources.UnknownCrs}";

            return new Tuple<string, string>(h, v);
        }


        /// <summary>
        /// mode decides which side's boxes are coloured red, dialogVariant picks the layout and
        /// actions, and a non-empty wkt replaces the description with a warning and logs the
        /// string.
        /// </summary>
        public NewCrsValidationForm(ConvertModelTool.ProcessType mode, string dialogVariant, Cyvovo.Core.CoordinateOperations.ICrsData sourceCrs, Cyvovo.Core.CoordinateOperations.ICrsData targetCrs, string wkt)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            HelpButton = true;
            m_DialogVariant = dialogVariant;

            // Populate the two CRS text boxes
            var sourceCrsStr = FormatCrsStrings(sourceCrs);
            m_SourceHorizontalCrs.Text = sourceCrsStr.Item1;
            m_SourceVerticalCrs.Text   = sourceCrsStr.Item2;

            var destinationCrsStr = FormatCrsStrings(targetCrs);
            m_TargetHorizontalCrs.Text = destinationCrsStr.Item1;
            m_TargetVerticalCrs.Text   = destinationCrsStr.Item2;

            // Colouring happens only when either CRS is undefined or a transformation is needed.
            // The comparison is on the display strings, so parts that format to the same text stay
            // uncoloured even inside this branch.
            if (sourceCrs.IsUndefined || targetCrs.IsUndefined || sourceCrs.RequiresTransformation(targetCrs))
            {
                // On import the source side is marked as the one that differs; on export the
                // target side is.
                if (mode == Tools.ConvertModelTool.ProcessType.Import)
                {
                    // highlight any differences in the two CRS
                    if (m_SourceHorizontalCrs.Text != m_TargetHorizontalCrs.Text)
                        m_SourceHorizontalCrs.ForeColor = System.Drawing.Color.Red;
                    if (m_SourceVerticalCrs.Text != m_TargetVerticalCrs.Text)
                        m_SourceVerticalCrs.ForeColor = System.Drawing.Color.Red;
                }
                else if (mode == Tools.ConvertModelTool.ProcessType.Export)
                {
                    // highlight any differences in the two CRS
                    if (m_SourceHorizontalCrs.Text != m_TargetHorizontalCrs.Text)
                        m_TargetHorizontalCrs.ForeColor = System.Drawing.Color.Red;
                    if (m_SourceVerticalCrs.Text != m_TargetVerticalCrs.Text)
                        m_TargetVerticalCrs.ForeColor = System.Drawing.Color.Red;
                }
            }

            // Must run after the text boxes are filled and before the WKT step, because it sets
            // the description that the warning below overwrites.
            PopulateForm();

            // Only a non-empty WKT string triggers the warning. The warning text then stands in
            // place of the variant description set by PopulateForm.
            if (wkt != "")
            {
                DecodeWKTToUI(wkt);
                m_DescriptionTextBox.Text = Properties.Resources.EspgIdWarningMessage;
            }
        }

        /// <summary>
        /// Splits a WKT string in two around the PRIMEM keyword, writes each piece to the user log
        /// as a warning, and shows the warning description.
        /// </summary>
        private void DecodeWKTToUI(string wkt)
        {
            // Starts just after the first '['; if there is none, IndexOf gives -1 and the start
            // becomes 0. A string with no PRIMEM after that point makes the length negative, and
            // Substring throws ArgumentOutOfRangeException.
            int start_idx = wkt.IndexOf("[", 0) + 1;
            int middle_idx = wkt.IndexOf("PRIMEM", start_idx);
            string message_1 = wkt.Substring(start_idx, (middle_idx - start_idx));
            // Trace for GEOGCS["X",DATUM["D"],PRIMEM["G",0]]: the first piece is "X",DATUM["D"],
            // and the second piece starts one character past the P of PRIMEM and runs to the end,
            // giving RIMEM["G",0]].
            start_idx = middle_idx + 1;
            int end_idx= wkt.Length;
            string message_2 = wkt.Substring(start_idx, (end_idx - start_idx));

            m_DescriptionTextBox.Text = Properties.Resources.EspgIdWarningMessage;
            (Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType) as log4net.ILog).Warn(Properties.Resources.EspgIdProcessInfoMessage + ": " + message_1);
            (Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType) as log4net.ILog).Warn(Properties.Resources.EspgIdProcessInfoMessage + ": " + message_2);
        }

        /// <summary>
        /// Builds the three option controls and, for each variant, sets the heading, description,
        /// option texts and handlers. Every handler is added with +=, so this must run once per
        /// form; a second call would stack duplicate handlers. Two-choice variants hide option 3
        /// and shrink the form. An unrecognised code sets no texts and attaches no option handlers,
        /// leaving only the designer's empty OK handler.
        /// </summary>
        private void PopulateForm()
        {
            m_Option1Button = new GradientBackgroundUserControl3();
            m_Option1Button.Dock = DockStyle.Fill;
            m_Option1Panel.Controls.Add(m_Option1Button);
            m_Option2Button = new GradientBackgroundUserControl3();
            m_Option2Button.Dock = DockStyle.Fill;
            // Only options 2 and 3 get this hook, so pointing at an alternative takes the default
            // highlight and the OK button away from option 1.
            m_Option2Button.MouseEnter += DefaultButtonInactivate;
            m_Option2Panel.Controls.Add(m_Option2Button);
            m_Option3Button = new GradientBackgroundUserControl3();
            m_Option3Button.Dock = DockStyle.Fill;
            m_Option3Button.MouseEnter += DefaultButtonInactivate;
            m_Option3Panel.Controls.Add(m_Option3Button);
            if (m_DialogVariant == "A")
            {
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogAHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogADescription;
                m_Option1Button.HeadingText = Properties.Resources.TransformDataButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.TransformDataButtonDescription);
                m_Option1Button.Click += new EventHandler(m_TransformDataButtonButton_Click);
                // OK is the form's AcceptButton, so both clicking it and pressing Enter run the
                // same action as option 1.
                m_OkButton.Click += new EventHandler(m_TransformDataButtonButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option2Button.Click += new EventHandler(m_CancelImportButton_Click);
                m_Option3Button.Visible = false;
                // Takes one option control's height off the form to close up the row left by the
                // hidden third option.
                Height -= m_Option2Button.Height;
            }
            else if (m_DialogVariant == "B")
            {
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogBHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogBDescription;
                m_Option1Button.HeadingText = Properties.Resources.ViewDataOnlyButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.ViewDataOnlyButtonDescription);
                m_Option1Button.Click += new EventHandler(m_ViewDataOnlyButtonButton_Click);
                m_OkButton.Click += new EventHandler(m_ViewDataOnlyButtonButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option2Button.Click += new EventHandler(m_CancelImportButton_Click);
                m_Option3Button.Visible = false;
                Height -= m_Option2Button.Height;
            }
            else if (m_DialogVariant == "C")
            {
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogCHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogCDescription;
                m_Option1Button.HeadingText = Properties.Resources.ViewDataOnlyButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.ViewDataOnlyButtonDescription);
                m_Option1Button.Click += new EventHandler(m_ViewDataOnlyButtonButton_Click);
                m_OkButton.Click += new EventHandler(m_ViewDataOnlyButtonButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option2Button.Click += new EventHandler(m_CancelImportButton_Click);
                m_Option3Button.Visible = false;
                Height -= m_Option2Button.Height;
            }
            else if (m_DialogVariant == "D")
            {
                // D and H differ only in their heading; both offer set-source-to-target,
                // choose-another-source and cancel.
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogDHeading;
                m_DescriptionTextBox.Text = "";
                m_Option1Button.HeadingText = Properties.Resources.SetSourceToTargetButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.SetSourceToTargetButtonDescription);
                m_Option1Button.Click += new EventHandler(m_SetSourceToTargetButton_Click);
                m_OkButton.Click += new EventHandler(m_SetSourceToTargetButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.SetSourceToOtherButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.SetSourceToOtherButtonDescription);
                m_Option2Button.Click += new EventHandler(m_SetSourceToOtherButton_Click);
                m_Option3Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option3Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option3Button.Click += new EventHandler(m_CancelImportButton_Click);
            }
            else if (m_DialogVariant == "E")
            {
                // E reuses the D heading and offers two choices: keep the file's CRS, which
                // reports KeepFilesCrs, or skip, which reports CancelImport.
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogDHeading;
                m_DescriptionTextBox.Text = "";
                m_Option1Button.HeadingText = Properties.Resources.CrsIsSameAsPreviousButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.CrsIsSameAsPreviousButtonDescription);
                m_Option1Button.Click += new EventHandler(m_ContinueButton_Click);
                m_OkButton.Click += new EventHandler(m_ContinueButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.CrsIsDifferentFromPreviousButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.CrsIsDifferentFromPreviousButtonDescription);
                m_Option2Button.Click += new EventHandler(m_SkipFileButton_Click);
                m_Option3Button.Visible = false;
                Height -= m_Option2Button.Height;
            }

            else if (m_DialogVariant == "F")
            {
                // F and G share a heading and a description. Their third option uses the skip
                // handler, which also reports CancelImport.
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogFHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogFDescription;
                m_Option1Button.HeadingText = Properties.Resources.UseFileCrsAnywayButtonHeading;
                m_Option1Button.Description1Text = "";
                m_Option1Button.Click += new EventHandler(m_ContinueButton_Click);
                m_OkButton.Click += new EventHandler(m_ContinueButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.SelectCrsForInputFileButtonHeading;
                m_Option2Button.Description1Text = "";
                m_Option2Button.Click += new EventHandler(m_SetFilesToOtherButton_Click);
                m_Option3Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option3Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option3Button.Click += new EventHandler(m_SkipFileButton_Click);
            }
            else if (m_DialogVariant == "G")
            {
                // G is the only variant that changes the window title.
                Text = Properties.Resources.FormHeading;
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogFHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogFDescription;

                m_Option1Button.HeadingText = Properties.Resources.SetTargetCrsToSameButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(""); 
                m_Option1Button.Click += new EventHandler(m_ContinueButton_Click);
                m_OkButton.Click += new EventHandler(m_ContinueButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.SetTargetCrsToDifferentButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.SetTargetCrsToDifferentButtonDescription);
                m_Option2Button.Click += new EventHandler(m_SetFilesToOtherButton_Click);
                m_Option3Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option3Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option3Button.Click += new EventHandler(m_SkipFileButton_Click);
            }
            else if (m_DialogVariant == "H")
            {
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogHHeading;
                m_DescriptionTextBox.Text = "";
                m_Option1Button.HeadingText = Properties.Resources.SetSourceToTargetButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.SetSourceToTargetButtonDescription);
                m_Option1Button.Click += new EventHandler(m_SetSourceToTargetButton_Click);
                m_OkButton.Click += new EventHandler(m_SetSourceToTargetButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.SetSourceToOtherButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.SetSourceToOtherButtonDescription);
                m_Option2Button.Click += new EventHandler(m_SetSourceToOtherButton_Click);
                m_Option3Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option3Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option3Button.Click += new EventHandler(m_CancelImportButton_Click);
            }
            else if (m_DialogVariant == "I")
            {
                m_HeadingLabel.Text = Properties.Resources.CrsValidationDialogBHeading;
                m_DescriptionTextBox.Text = Properties.Resources.CrsValidationDialogBDescription;
                m_Option1Button.HeadingText = Properties.Resources.RetryButtonHeading;
                m_Option1Button.Description1Text = MakeMultiline(Properties.Resources.RetryButtonDescription);
                m_Option1Button.Click += new EventHandler(m_SetSourceToOtherButton_Click);
                m_OkButton.Click += new EventHandler(m_SetSourceToOtherButton_Click);
                m_Option2Button.HeadingText = Properties.Resources.CancelImportButtonHeading;
                m_Option2Button.Description1Text = MakeMultiline(Properties.Resources.CancelImportButtonDescription);
                m_Option2Button.Click += new EventHandler(m_CancelImportButton_Click);
                m_Option3Button.Visible = false;
                Height -= m_Option2Button.Height;
            }
        }

        /// <summary>
        /// Runs before the form is first shown and after the constructor has created the option
        /// controls, so option 1 can be put first in tab order and drawn as the active default.
        /// </summary>
        private void NewCrsValidationForm_Load(object sender, EventArgs e)
        {
            m_Option1Button.TabIndex = 0;
            m_Option1Button.setActive();
            m_Option1Button.Invalidate();
        }

        /// <summary>
        /// Each option handler records its choice before setting DialogResult. Setting DialogResult
        /// to OK on a modal form closes it, and ShowDialog returns OK.
        /// </summary>
        private void m_TransformNowButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.TransformNow;
            DialogResult = DialogResult.OK;
        }
        private void m_TransformDataButtonButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.TransformData;
            DialogResult = DialogResult.OK;
        }
        private void m_ViewDataOnlyButtonButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.ViewDataOnly;
            DialogResult = DialogResult.OK;
        }
        private void m_CancelImportButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.CancelImport;
            DialogResult = DialogResult.OK;
        }
        private void m_SetSourceToTargetButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.SetSourceToTarget;
            DialogResult = DialogResult.OK;
        }
        private void m_SetSourceToOtherButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.SetSourceToOther;
            DialogResult = DialogResult.OK;
        }
        private void m_SetFilesToOtherButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.SetFilesToOther;
            DialogResult = DialogResult.OK;
        }
        private void m_ContinueButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.KeepFilesCrs;
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Skip reports CancelImport, the same value as the cancel handler, so the caller cannot
        /// tell the two apart.
        /// </summary>
        private void m_SkipFileButton_Click(object sender, EventArgs e)
        {
            m_OptionSelected = Option.CancelImport;
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Returns Cancel without touching m_OptionSelected, so OptionSelected then still holds its
        /// default.
        /// </summary>
        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Returns its input unchanged. All button descriptions pass through here, so a
        /// line-breaking rule added here would reach every variant.
        /// </summary>
        private string MakeMultiline(string line)
        {
            return line;
        }

        private void m_destinationCrs_Click(object sender, EventArgs e)
        {

        }

        private void m_ReadMoreButton_Click(object sender, EventArgs e)
        {
            // Opens the explanation for the same variant modally, owned by the application's main
            // window.
            ReadMoreForm dlg = new ReadMoreForm(m_DialogVariant);
            dlg.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
        }

        private void m_TransformNowPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        private void m_ViewDataFirstPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Meaningful only after ShowDialog has returned OK; otherwise it holds ViewDataOnly, the
        /// default.
        /// </summary>
        public Option OptionSelected
        {
            get { return m_OptionSelected; }
        }

        private void NewCrsValidationForm_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The full type name serves as the help key, so renaming or moving the class changes it.
        /// </summary>
        public string ContextHelpID
        {
            get { return GetType().FullName; }
        }

        /// <summary>
        /// Setting Cancel before calling the base keeps Windows Forms from switching to its
        /// question-mark help cursor; the form is passed to HelpUtility instead.
        /// </summary>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        /// <summary>
        /// The designer wires this empty handler to OK; the OK action itself is attached for each
        /// variant in PopulateForm.
        /// </summary>
        private void m_OkButton_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared MouseEnter handler for options 2 and 3. It disables OK, which nothing here
        /// enables again, moves option 1 to the end of the tab order, gives focus to the form and
        /// redraws option 1 as inactive.
        /// </summary>
        private void DefaultButtonInactivate(object sender, EventArgs e)
        {
            m_OkButton.Enabled = false;
            // A tab index of 99 puts option 1 behind the other controls in tab order.
            m_Option1Button.TabIndex = 99;
            Focus();
            m_Option1Button.setInactive();
            m_Option1Button.Invalidate();
        }
    }
}
