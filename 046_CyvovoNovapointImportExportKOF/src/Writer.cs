using log4net;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core.IO;

#pragma warning disable 1591

namespace Cyvovo.Novapoint.ImportExport.KOF
{
	/// <summary>
	/// Exports model data to the KOF format by way of a temporary working folder.
	/// </summary>
	public class Writer : ImExFormatWriterBase
    {
        private string tempPath;

        public Writer()
        {
            log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        private int m_stepNo;
        private bool m_cancel = false;
        private string m_tmodName;
        private string m_exportedFileName;
        private string m_tempDir;
        private string m_exportedDirectory;

        private ILog log = null;

        #region IDisposable implementation

        private void DisposeManagedResources()
        {
        }

        // This code added to correctly implement the disposable pattern.
        public sealed override void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                DisposeManagedResources();
            }
        }
        #endregion IDisposable implementation

        /// <summary>
        /// Copies the value into a 4-byte block from Imports.malloc. Nothing here frees it, so the
        /// caller owns the block.
        /// </summary>
        private unsafe int* intPtr(int value)
        {
            int* iPtr = (int*)Imports.malloc(4uL);
            *iPtr = value;
            return iPtr;
        }

        /// <summary>
        /// Copies the value into an 8-byte block from Imports.malloc. The caller owns and must free
        /// it.
        /// </summary>
        private unsafe double* doublePtr(double value)
        {
            double* dPtr = (double*)Imports.malloc(8uL);
            *dPtr = value;
            return dPtr;
        }

        /// <summary>
        /// The file name must contain ".KOF" in any letter case. The model name is the part before
        /// the last occurrence, so "Road.kof" gives "Road".
        /// </summary>
        private void directorySetup(FileInfo filename)
        {
            string tempPath;
            string strFilename = filename.Name.ToString();
            int intFileIndex = strFilename.ToUpper().LastIndexOf(".KOF");
            tempPath = ImExToolkit.TempPath("KOF");
            m_tempDir = tempPath;
            ImExToolkit.TempDir(tempPath);
            m_tmodName = ImExToolkit.TempPath("KOF") + @"\" + strFilename.Substring(0, intFileIndex);
            m_exportedDirectory = filename.Directory.ToString();
        }
    }
}
