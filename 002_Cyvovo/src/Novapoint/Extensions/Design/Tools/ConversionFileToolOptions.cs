/*
 * Keeps two conversion file paths, one for making the result and one for getting input, and hands
 * out editable copies of them. Asking for an editable file copies it once into a private folder
 * under the system temp path and points the property at the copy, so later edits leave the source
 * file untouched. Reset clears both paths and then deletes that folder.
 */
using System;
using System.IO;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{

    public class ConversionFileToolOptions : ToolOptions, IConversionFileContainer
    {
        #region member variables

        private string m_ConversionFileToMakeResult;
        private string m_ConversionFileToGetInput;
        private String m_TempEditFolder;
        #endregion

        #region properties

        public string ConversionFileToMakeResult
        {
            get { return m_ConversionFileToMakeResult; }
            set
            {
                if (value != m_ConversionFileToMakeResult)
                {
                    m_ConversionFileToMakeResult = value;
                    NotifyChange();
                }
            }
        }

        public string ConversionFileToGetInput
        {
            get { return m_ConversionFileToGetInput; }
            set
            {
                if (value != m_ConversionFileToGetInput)
                {
                    m_ConversionFileToGetInput = value;
                    NotifyChange();
                }
            }
        }

        #endregion

        #region methods

        public override void Reset()
        {
            BeginUpdate();
            ConversionFileToMakeResult = null;
            ConversionFileToGetInput = null;
            EndUpdate();

            ClearTempEditFolder();
        }

        /// <summary>
        /// Returns null for an empty path or for a file that does not exist, logging the latter as
        /// an error. Otherwise the property is replaced by the path of the temp copy, which raises
        /// NotifyChange the first time; a second call finds the file already in the folder and
        /// returns the same path.
        /// </summary>
        public String GetEditableConversionFileToMakeResult()
        {
            if (String.IsNullOrEmpty(ConversionFileToMakeResult))
                return null;

            if (!File.Exists(ConversionFileToMakeResult))
            {
               m_Log.Error("Conversion file to make result '" + ConversionFileToMakeResult + "' doesn't exist.");
               return null; 
            }

            ConversionFileToMakeResult = EnsureInTempFolder(ConversionFileToMakeResult);

            return ConversionFileToMakeResult;
        }

        public String GetEditableConversionFileToGetInput()
        {
            if(String.IsNullOrEmpty(ConversionFileToGetInput))
                return null;

            if (!File.Exists(ConversionFileToGetInput))
            {
                m_Log.Error("Conversion file to get input '" + ConversionFileToGetInput + "' doesn't exist.");
                return null;
            }

            ConversionFileToGetInput = EnsureInTempFolder(ConversionFileToGetInput);

            return ConversionFileToGetInput;
        }

        /// <summary>
        /// Creates the folder, named by a new GUID, on first use; in that case the directory check
        /// is skipped, as the new folder holds nothing yet. The directory compare ignores case.
        /// File.Copy does not overwrite, so a file of the same name already in the folder makes it
        /// throw.
        /// </summary>
        private String EnsureInTempFolder(String filename)
        {
            if (m_TempEditFolder == null)
            {
                m_TempEditFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("D"));

                Directory.CreateDirectory(m_TempEditFolder);
            }
            else if (string.Equals(Path.GetDirectoryName(filename), m_TempEditFolder, StringComparison.OrdinalIgnoreCase))
            {
                return filename;
            }

            // Ok, need to copy file
            String newFilename = Path.Combine(m_TempEditFolder, Path.GetFileName(filename));
            File.Copy(filename, newFilename);

            return newFilename;
        }

        /// <summary>
        /// A failed delete is logged as a warning and not rethrown; the field is nulled either way,
        /// so the next edit makes a new folder.
        /// </summary>
        private void ClearTempEditFolder()
        {
            if (m_TempEditFolder == null)
                return;

            if (Directory.Exists(m_TempEditFolder))
            {
                try
                {
                    Directory.Delete(m_TempEditFolder, true);
                }
                catch (SystemException ex)
                {
                    m_Log.Warn("Unable to delete temporary directory for conversion files", ex);
                }
            }

            m_TempEditFolder = null;
        }

        #endregion

        ConversionFileToolOptions IConversionFileContainer.ConversionFileToolOptions => this;

        private static readonly log4net.ILog m_Log =
                    log4net.LogManager.GetLogger(
                      System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
