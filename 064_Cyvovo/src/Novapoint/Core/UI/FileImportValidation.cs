/*
 * Shows and edits four file-import options. The first is the kind of message a same-file import
 * gives (error, warning or none), kept as three boolean settings meant to have one true; the
 * second is a single ShowForm flag. The constructor places the controls at offsets scaled for the
 * main form's DPI and sets the texts. It does not read settings, so the controls show them only
 * after StartupInit or Reset calls InitPanel. Change handlers write straight into Settings.Default
 * without calling Save, and isInInit silences them during InitPanel. The panel size is scaled
 * once, on the first Load.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.UI;
namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Dialog belonging to the options dialog
    /// </summary>
    public partial class FileImportValidation : Cyvovo.Core.UI.OptionsPanel
    {
        /// <summary>
        /// Guards the handlers while InitPanel loads the controls, so loading does not write
        /// settings back.
        /// </summary>
        private bool isInInit;
        private bool m_HasScaledPanel;

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public FileImportValidation() : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The offsets below are scaled for the main form's DPI, not this panel's. The size
            // scaling in the Load handler, by contrast, is done against the panel itself.
            int ApplicationDpi = ScaleHelper.DpiOf(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);

            this.ImportingSameFile_Label.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(30, ApplicationDpi));
            this.ErrorMessageIssued_RadioButton.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(50, ApplicationDpi));
            this.WarningMessageIssued_RadioButton.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(70, ApplicationDpi));
            this.NoMessage_RadioButton.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(90, ApplicationDpi));

            // The second group starts 40 units below the last radio button instead of using the
            // 20-unit step above, which leaves a gap between the two groups.
            this.NotAllFeaturesConverted_Label.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(130, ApplicationDpi));
            this.ContinueImportProcess_CheckBox.Location = new Point(ScaleHelper.ScaleValue(20, ApplicationDpi), ScaleHelper.ScaleValue(150, ApplicationDpi));

            base.MenuText = Cyvovo.Novapoint.Properties.Resources.FileImportValidation;
            base.HeaderText = Cyvovo.Novapoint.Properties.Resources.FileImportOptions;

            this.Load += FileImportValidation_Load;
        }

        private void FileImportValidation_Load(object sender, EventArgs e)
        {
            if (!m_HasScaledPanel)
            {
                ScaleHelper.ScaleSize(this);
                this.Height = ScaleHelper.ScaleValue(this.Height, this);
                m_HasScaledPanel = true;
            }
        }
        /// <summary>
        /// Do all initializing for the whole panel
        /// </summary>
        public override bool StartupInit()
        {
            this.InitPanel();
            return true;
        }

        /// <summary>
        /// Reset panels to thier initial states.
        /// </summary>
        public override bool Reset()
        {
            this.InitPanel();
            return base.Reset();
        }

        private void InitPanel()
        {
            isInInit = true;

            // Radio buttons on this panel uncheck each other, so if the stored flags conflict, the
            // last true one set wins. For example, Warning and Error both true leaves Error
            // checked, and all three false leaves none checked.
            this.WarningMessageIssued_RadioButton.Checked = Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Warning;
            this.ErrorMessageIssued_RadioButton.Checked = Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Error;
            this.NoMessage_RadioButton.Checked = Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_NoInfo;
            this.ContinueImportProcess_CheckBox.Checked = Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Convert_ShowForm;

            isInInit = false;
        }

        #endregion Constructors

        #region Events
        /// <summary>
        /// Each radio handler sets all three flags from its own button. When Warning replaces
        /// Error, the Error handler fires with false and sets Warning and NoInfo true. Then the
        /// Warning handler fires with true and leaves only Warning true.
        /// </summary>
        private void WarningMessageIssued_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
            {
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Warning = this.WarningMessageIssued_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Error = !this.WarningMessageIssued_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_NoInfo = !this.WarningMessageIssued_RadioButton.Checked;
            }
        }

        private void ErrorMessageIssued_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
            {
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Error = this.ErrorMessageIssued_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Warning = !this.ErrorMessageIssued_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_NoInfo = !this.ErrorMessageIssued_RadioButton.Checked;
            }
        }

        private void NoMessage_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
            {
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_NoInfo = this.NoMessage_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Warning = !this.NoMessage_RadioButton.Checked;
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Filename_Error = !this.NoMessage_RadioButton.Checked;
            }
        }
        private void ContinueImportProcess_CheckedChanged(object sender, EventArgs e)
        {
            if (!isInInit)
            {
                // Nothing in this panel calls Save, so the value is held only in the in-memory
                // settings object.
                Cyvovo.Novapoint.Properties.Settings.Default.FileValidation_Convert_ShowForm = this.ContinueImportProcess_CheckBox.Checked;
            }
        }
        #endregion Events
    }

}
