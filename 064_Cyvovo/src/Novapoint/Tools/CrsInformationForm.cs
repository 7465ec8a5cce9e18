/*
 * Shows the input CRS and a target CRS side by side, lets the user pick a different input CRS, and
 * reports whether the two match or can be transformed. The constructor keeps the passed input as
 * OriginalCrs, builds the controls, fills the four CRS text boxes and the status text, then adds
 * the change button. Picking a new CRS replaces InputCrs and reruns both text updates through
 * UpdateForm. After the dialog closes, callers read InputCrs: OK keeps the latest choice and
 * Cancel puts the original back.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Configuration;
using log4net;
using Cyvovo.Core.Application;
using System.Reflection;
using Cyvovo.Novapoint.Properties;

namespace Cyvovo.Novapoint.Tools
{
    public partial class CrsInformationForm : Form, IContextHelp
    {
        /// <summary>
        /// Both arguments are dereferenced in UpdateCrsTexts and SetCrsDependentTexts, so neither
        /// may be null.
        /// </summary>
        public CrsInformationForm(ICrsData targetCrs, ICrsData inputCrs)
        {

            TargetCrs = targetCrs;
            InputCrs = inputCrs;
            OriginalCrs = inputCrs;
            // InitializeComponent must run before the updates below because it creates the text
            // boxes and labels they write to.
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            HelpButton = true;
            UpdateCrsTexts();
            SetCrsDependentTexts();
            // PopulateForm creates m_ChangeCRSButton, which the Load handler uses, so it must run
            // before the form is shown.
            PopulateForm();
        }

        private void DecodeWKTToUI(string wkt)
        {
            // IndexOf returns -1 when there is no bracket, so nStart falls back to 0; the text
            // from there up to PRIMEM becomes the projection name, and if PRIMEM is absent nEnd is
            // -1 and Substring throws ArgumentOutOfRangeException.
            int nStart = wkt.IndexOf("[", 0) + 1;
            int nEnd = wkt.IndexOf("PRIMEM", nStart);

            string projectionName = wkt.Substring(nStart, nEnd - nStart);

            nStart = nEnd + 1;
            nEnd = wkt.Length;

            string geogCSName = wkt.Substring(nStart, nEnd - nStart);

            m_DescriptionTextBox.Text = Resources.EspgIdWarningMessage;
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.EspgIdProcessInfoMessage + ": " + projectionName);
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Warn(Resources.EspgIdProcessInfoMessage + ": " + geogCSName);
        }

        #region HideForm

        private void PopulateForm()
        {
            //Set buttons' texts
            m_OkButton.Text = Resources.Ok;
            m_CancelButton.Text = Resources.Cancel;

            // The button is built in code rather than in the designer file and docked to fill the
            // m_changeCrs panel.
            m_ChangeCRSButton = new GradientBackgroundUserControl3();
            m_ChangeCRSButton.Dock = DockStyle.Fill;
            m_changeCrs.Controls.Add(m_ChangeCRSButton);

            // Set texts
            m_HeadingLabel.Text = Resources.CrsInformationHeading;
            m_ChangeCRSButton.HeadingText = Resources.ChangeInformation;
            m_ChangeCRSButton.Click += new EventHandler(m_ChangeCrsButton_Click);
        }

        private void UpdateCrsTexts()
        {
            // Each of the four boxes uses the same fallback: the info object's text if present,
            // else the UnknownCrs text when the id is 0, else the id in front of it; for example
            // id 1234 with no info gives "1234: " followed by the UnknownCrs text.
            var info = InputCrs.GetInfo();
            if (info != null && info.Projection != null)
            {
                m_SourceHorizontalCrs.Text = info.Projection.ToString();
            }
            else if (InputCrs.ProjectedCrsId == 0)
            {
                m_SourceHorizontalCrs.Text = Resources.UnknownCrs;
            }
            else
            {
                m_SourceHorizontalCrs.Text = $"{InputCrs.ProjectedCrsId}: {Resources.UnknownCrs}";
            }

            if (info != null && info.Vertical != null)
            {
                m_SourceVerticalCrs.Text = info.Vertical.ToString();
            }
            else if (InputCrs.VerticalCrsId == 0)
            {
                m_SourceVerticalCrs.Text = Resources.UnknownCrs;
            }
            else
            {
                m_SourceVerticalCrs.Text = $"{InputCrs.VerticalCrsId}: {Resources.UnknownCrs}";
            }

            // info is reused for the target, so the source boxes must be filled before this point.
            info = TargetCrs.GetInfo();
            if (info != null && info.Projection != null)
            {
                m_TargetHorizontalCrs.Text = info.Projection.ToString();
            }
            else if (TargetCrs.ProjectedCrsId == 0)
            {
                m_TargetHorizontalCrs.Text = Resources.UnknownCrs;
            }
            else
            {
                m_TargetHorizontalCrs.Text = $"{TargetCrs.ProjectedCrsId}: {Resources.UnknownCrs}";
            }

            if (info != null && info.Vertical != null)
            {
                m_TargetVerticalCrs.Text = info.Vertical.ToString();
            }
            else if (TargetCrs.VerticalCrsId == 0)
            {
                m_TargetVerticalCrs.Text = Resources.UnknownCrs;
            }
            else
            {
                m_TargetVerticalCrs.Text = $"{TargetCrs.VerticalCrsId}: {Resources.UnknownCrs}";
            }
            // Mismatch is judged on the displayed strings, not the CRS objects, so two CRSs both
            // shown as the UnknownCrs text count as equal and stay black.
            if (m_SourceHorizontalCrs.Text != m_TargetHorizontalCrs.Text)
            {
                m_SourceHorizontalCrs.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                m_SourceHorizontalCrs.ForeColor = System.Drawing.Color.Black;
            }
            if (m_SourceVerticalCrs.Text != m_TargetVerticalCrs.Text)
            {
                m_SourceVerticalCrs.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                m_SourceVerticalCrs.ForeColor = System.Drawing.Color.Black;
            }
        }

        #endregion

        private void NewCrsValidationForm_Load(object sender, EventArgs e)
        {
            m_ChangeCRSButton.TabIndex = 0;
            // The button exists only after PopulateForm, so its active look is set on Load and a
            // repaint is requested to show it.
            m_ChangeCRSButton.setActive();
            m_ChangeCRSButton.Invalidate();
        }

        private void m_ChangeCrsButton_Click(object sender, EventArgs e)
        {

            // The setting dialog always starts from OriginalCrs, not from the latest choice; a
            // null result leaves InputCrs and the texts unchanged.
            ICrsData newCrs2 = CrsImportSetting.ShowCrsSettingFormActiveModel(OriginalCrs);

            if (newCrs2 != null)
            {
                InputCrs = newCrs2;
                UpdateForm();
            }

        }

        private void UpdateForm()
        {
            UpdateCrsTexts();
            SetCrsDependentTexts();
        }

        #region IContextHelp
        /// <summary>
        /// Gets the topic ID used to access the help system resources.
        /// </summary>
        public string ContextHelpID
        {
            get
            {
                return GetType().FullName;
            }
        }

        /// <summary>
        /// Called by the system when a help button is pressed.  
        /// </summary>
        /// <param name="e">A System.ComponentModel.CancelEventArgs that contains information related to the help event and allows any listeners to cancel the event so that it is not processed by the application.</param>
        protected override void OnHelpButtonClicked(System.ComponentModel.CancelEventArgs e)
        {
            // Cancel is set before the base call so the default help cursor mode does not start;
            // HelpUtility then handles the request using ContextHelpID.
            e.Cancel = true;
            base.OnHelpButtonClicked(e);
            HelpUtility.ProcessHelpRequest(this);
        }

        #endregion

        public ICrsData InputCrs { get; set; }
        private ICrsData TargetCrs { get; set; }
        private ICrsData OriginalCrs { get; set; }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            // Restoring OriginalCrs means a caller reading InputCrs after Cancel gets the CRS
            // passed to the constructor.
            if (OriginalCrs != null)
            {
                InputCrs = OriginalCrs;
            }
            DialogResult = DialogResult.Cancel;
        }

        private void SetCrsDependentTexts()
        {
            m_changeCrs.Text = Resources.ChangeInformation;
            // Equality is tested first, so the transformation check runs only for CRSs that
            // differ.
            if (TargetCrs.IsEqual(InputCrs))
            {
                m_informationLabel.Text = Resources.CrsInformationEqual;
            }
            else if (CrsImportSetting.IsTransformationAvailable(InputCrs, TargetCrs))
            {
                m_informationLabel.Text = Resources.CrsInformationTransformationSupported;
            }
            else
            {
                m_informationLabel.Text = Resources.CrsInformationTransformationIsNotSupported;
            }
        }
    }
}
