/*
 * A wizard page that lets the user pick an existing design project file and checks it before the
 * wizard moves on. On opening it looks up the shared DesignProjectFileInfo, builds the file dialog
 * filter from its extension and fills the text box from its file name. On closing it writes the
 * chosen path back, or clears the file info if no such file exists. Page opening, each text change
 * and each IsValid call run ValidateUserInput, which has the virtual ValidateProjectFile fill a
 * ValidationResult and shows the outcome in the error icon and the warning label.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Templates;
using Cyvovo.Novapoint.Extensions.Design.Properties;
using Cyvovo.Core.UI.Wizards.Controls;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public partial class FromExistingDesignProjectWizardPage : WizardPageControl
    {
        /// <summary>
        /// Shared wizard object found when the page opens; it stays null if the wizard holds none,
        /// and every use here checks for that.
        /// </summary>
        protected DesignProjectFileInfo m_DesignProjectFileInfo;

        public FromExistingDesignProjectWizardPage()
        {
            // Controls must exist before anything else on the page is set.
            InitializeComponent();

            SummaryText = Resources.FromExistingDesignProjectWizardPageSummaryText;
        }

        public override void PageOpening()
        {
            base.PageOpening();

            // The same object is read and written by the wizard's other pages, so the chosen file
            // carries over.
            m_DesignProjectFileInfo = (DesignProjectFileInfo)FindObjectOfType(typeof(DesignProjectFileInfo));
            if (m_DesignProjectFileInfo != null)
            {
                // The extension may be stored with or without its dot. Example: ".GEN" gives
                // filter "(*.GEN)|*.GEN" and an empty DefaultExt, while "GEN" gives the same
                // filter and DefaultExt "GEN".
                if (m_DesignProjectFileInfo.FileExtension.Contains("."))
                {
                    this.openFileDialog.DefaultExt = string.Empty;
                    // The description part of the filter comes from the hidden label's text, which
                    // is loaded from the page resources.
                    this.openFileDialog.Filter = string.Format("{0} (*{1})|*{1}", FilterTextPlaceHolder.Text, m_DesignProjectFileInfo.FileExtension);                     
                }
                else
                {
                    this.openFileDialog.DefaultExt = m_DesignProjectFileInfo.FileExtension;
                    this.openFileDialog.Filter = string.Format("{0} (*.{1})|*.{1}", FilterTextPlaceHolder.Text, m_DesignProjectFileInfo.FileExtension);
                }

                // Setting the text raises TextChanged, which validates at once.
                textBoxProjectFile.Text = m_DesignProjectFileInfo.FileName;
            }

            // Also runs when there is no file info or the text did not change, so the warning
            // label is right from the start.
            ValidateUserInput();
        }

        public override void PageClosing()
        {
            if (m_DesignProjectFileInfo != null)
            {
                // Only an existing file is kept; anything else clears the stored file info.
                if (File.Exists(textBoxProjectFile.Text))
                    m_DesignProjectFileInfo.FileName = textBoxProjectFile.Text;
                else
                    m_DesignProjectFileInfo.FileInfo = null;
            }

            base.PageClosing();
        }

        public override bool IsValid()
        {
            // Runs the full validation, so asking whether the page is valid also refreshes the
            // error icon and label.
            return ValidateUserInput();
        }

        private void buttonBrowseProjectFile_Click(object sender, EventArgs e)
        {
            // The dialog starts at the current path only if that file exists.
            openFileDialog.FileName = File.Exists(textBoxProjectFile.Text) ? textBoxProjectFile.Text : string.Empty;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                textBoxProjectFile.Text = openFileDialog.FileName;
        }

        private bool ValidateUserInput()
        {
            var result = new ValidationResult();
            ValidateProjectFile(ref result);

            // An empty message clears the error icon, so a passing check removes any earlier
            // error.
            errorProviderProjectFile.SetError(textBoxProjectFile, result.ErrorMessage);
            // An error takes precedence; otherwise an info message set by a subclass is shown, or
            // nothing.
            labelWarning.Text = result.HasError ? result.ErrorMessage : result.InfoMessage;

            return !result.HasError;
        }

        protected virtual void ValidateProjectFile(ref ValidationResult validationResult)
        {
            string errorMessage = string.Empty;

            // Checks run in order: empty text, missing file, then missing companion files; only
            // the first failing kind is reported.
            string fileName = textBoxProjectFile.Text.Trim();
            if (string.Empty == fileName)
                errorMessage = Resources.ErrorMsgNoProjectFileSelected;
            else if (!File.Exists(fileName))
                errorMessage = Resources.ErrorMsgFileNotFound;
            else
            {
                // Validates that all the required files exist.
                validationResult.FileName = fileName;

                List<string> requiredExtensions = (m_DesignProjectFileInfo != null) ? m_DesignProjectFileInfo.GetRequiredExtensionsList() : new List<string>();

                string missingFiles = string.Empty;

                string extensionlessFilePath;
                // HasExtension only looks at the file name part, so a dot in a folder name does
                // not cause a cut here. Example: "C:\p\road.GEN" becomes "C:\p\road".
                if (Path.HasExtension(fileName))
                {
                    extensionlessFilePath = fileName.Remove(fileName.LastIndexOf('.'));
                }
                else
                {
                    extensionlessFilePath = fileName;
                }

                foreach (string extension in requiredExtensions)
                {
                    // Each required extension is appended as given, so ".XYZ" checks
                    // "C:\p\road.XYZ".
                    string testPath = (extensionlessFilePath + extension);
                    if (!File.Exists(testPath))
                    {
                        // Every missing file is listed by name alone on its own line under the
                        // error text.
                        missingFiles += "\r\n" + Path.GetFileName(testPath);
                    }
                }

                if (!string.IsNullOrEmpty(missingFiles))
                {
                    errorMessage = Resources.ErrorMsgFollowingFilesNotFound + missingFiles;
                }
            }

            // Always assigned, so an empty string means the file passed.
            validationResult.ErrorMessage = errorMessage;
        }

        private void textBoxProjectFile_TextChanged(object sender, EventArgs e)
        {
            ValidateUserInput();
        }

        /// <summary>
        /// Carries the outcome of one validation run; HasError is true exactly when ErrorMessage is
        /// non-empty.
        /// </summary>
        protected class ValidationResult
        {
            public ValidationResult()
            {
                ErrorMessage = string.Empty;
                InfoMessage = string.Empty;
            }

            public string ErrorMessage { get; set; }

            public string InfoMessage { get; set; }

            /// <summary>
            /// Set only once the file is known to exist, so subclasses may open it after a passing
            /// base check.
            /// </summary>
            public string FileName { get; set; }

            public bool HasError
            {
                get { return !String.IsNullOrEmpty(ErrorMessage); }
            }
        }
    }
}
