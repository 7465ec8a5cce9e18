/*
 * A wizard page variant for district heating projects that repeats the base file checks but
 * derives the companion file names differently. It strips from the chosen path a number of
 * characters equal to the configured extension length plus one for the dot, then appends each
 * required extension to that stem. Empty text, a missing file and missing companion files are
 * reported in that order, as in the base page.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Controls
{
    public class FromExistingDistrictHeatingProjectWizardPage : FromExistingDesignProjectWizardPage
    {
        protected override void ValidateProjectFile(ref ValidationResult validationResult)
        {
            string errorMessage = string.Empty;

            string fileName = textBoxProjectFile.Text.Trim();
            if (string.Empty == fileName)
                errorMessage = Properties.Resources.ErrorMsgNoProjectFileSelected;
            else if (!File.Exists(fileName))
                errorMessage = Properties.Resources.ErrorMsgFileNotFound;
            else
            {
                // Validates that all the required files exist.
                validationResult.FileName = fileName;

                List<string> requiredExtensions = (m_DesignProjectFileInfo != null) ? m_DesignProjectFileInfo.GetRequiredExtensionsList() : new List<string>();

                string missingFiles = string.Empty;
                // A name without any extension is used whole as the stem.
                string extensionlessFilePath = fileName;
                if (Path.HasExtension(fileName))
                {
                    var extensionLength = m_DesignProjectFileInfo.FileExtension.Length;
                    extensionlessFilePath = fileName.Remove(fileName.LastIndexOf('.'));
                    // This value replaces the one computed just before. Example: "C:\p\net.GEN"
                    // with extension "GEN" cuts 3 + 1 characters and gives "C:\p\net".
                    extensionlessFilePath = fileName.Substring(0, (fileName.Length - extensionLength - 1));
                }

                foreach (string extension in requiredExtensions)
                {
                    string testPath = (extensionlessFilePath + extension);
                    if (!File.Exists(testPath))
                    {
                        // Missing companion files are listed by name, one per line.
                        missingFiles += "\r\n" + Path.GetFileName(testPath);
                    }
                }

                if (!string.IsNullOrEmpty(missingFiles))
                {
                    errorMessage = Properties.Resources.ErrorMsgFollowingFilesNotFound + missingFiles;
                }
            }

            validationResult.ErrorMessage = errorMessage;
        }
    }

}
