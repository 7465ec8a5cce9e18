using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriModelBackup: the backup written as a zip of the model's files, each under its path relative
    /// to the model's folder (so that a rollback puts it back where it was).
    /// </summary>
    public partial class QuadriModelBackup
    {
        /// <summary>
        /// Writes <paramref name="allFiles"/> into the backup zip (a file listed twice, e.g. a feature catalogue named like
        /// the model, once), in place of the one there was. The zip is written
        /// beside it first, so a failed backup leaves the old one.
        /// </summary>
        private void CreateOrOverwriteZipBackup(List<FileInfo> allFiles)
        {
            string modelFolder = m_modelFileName.DirectoryName;
            string tempZipFileName = m_zipFileName + ".tmp";
            using (ZipFile zipFile = new ZipFile())
            {
                foreach (FileInfo file in allFiles)
                {
                    string relativePath = file.FullName.Substring(modelFolder.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                    zipFile.UpdateFile(file.FullName, Path.GetDirectoryName(relativePath));
                }
                zipFile.Save(tempZipFileName);
            }

            if (File.Exists(m_zipFileName))
            {
                File.Delete(m_zipFileName);
            }
            File.Move(tempZipFileName, m_zipFileName);
        }
    }
}
