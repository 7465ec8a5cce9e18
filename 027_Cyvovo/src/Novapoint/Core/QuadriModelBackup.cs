/*
 * Copies a Quadri model's files into one zip archive and can later write them back over the model
 * to roll it back. DoBackup collects the files named after the model in its directory, everything
 * under the sub-model directory, any caller-given sub-folders and any extra files, then passes
 * that list to CreateOrOverwriteZipBackup. IsBackupInSync compares the model's .GDTasks file on
 * disk with its copy in the zip by last-write time. DoRollBack deletes the sub-model directory,
 * then extracts every zip entry back beside the model file. Both directions share one FileInfo for
 * the model file, the zip path and the ignore lists that Init builds, so every constructor must go
 * through Init.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using Ionic.Zip;
using log4net;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Holds zip file backup of quadri model. Can be used to rollback the model to the backed up state.
    /// </summary>
    public partial class QuadriModelBackup
    {
        private static ILog m_Log = LogManager.GetLogger(typeof(QuadriModelBackup));

        /// <summary>
        /// Files ending in this suffix are left out of a backup unless the first constructor is
        /// given includeBackupFile = true.
        /// </summary>
        public const String BackupExtension = ".zQuadriModelBackup";
        public const String CorruptExtension = ".CorruptQuadriModelBackup";

        /// <summary>
        /// Result codes of IsBackupInSync: zero means in sync, negative codes concern the model
        /// side or a newer backup, and positive codes concern an older, missing or unreadable
        /// backup.
        /// </summary>
        public const short SYNCRES_INVALID_MODEL = -3;
        public const short SYNCRES_MODEL_NOT_PRESENT = -2;
        public const short SYNCRES_BACKUP_IS_NEWER = -1;
        public const short SYNCRES_OK = 0;
        public const short SYNCRES_BACKUP_IS_OLDER = 1;
        public const short SYNCRES_BACKUP_NOT_PRESENT = 2;
        public const short SYNCRES_INVALID_BACKUP = 3;

        private FileInfo m_modelFileName;
        private String m_zipFileName;
        // extensions to ignore on backup.
        private List<String> m_IgnoreList;
        // extensions to ignore when rolling back.
        private List<String> m_IgnoreRollBackList;
        /// <summary>
        /// Lets the caller choose the zip path and whether files with BackupExtension are included
        /// in the backup.
        /// </summary>
        public QuadriModelBackup(String modelFileName, String zipFileName, Boolean includeBackupFile)
        {
            Init(modelFileName, zipFileName, includeBackupFile);
        }

        /// <summary>
        /// Places the zip beside the model under the model's base name. For example,
        /// C:\p\road.quadri gives C:\p\road.zQuadriModelBackup. Backup files are excluded, because
        /// that zip matches the road.* pattern used when collecting files.
        /// </summary>
        public QuadriModelBackup(String modelFileName)
        {
            // find the directory of the model file
            string directory = Path.GetDirectoryName(modelFileName);
            // find the name of the model file itself without path, and extension
            string fileName = Path.GetFileNameWithoutExtension(modelFileName);
            // pass on the model file and zipFilePath=<path>\<name> + BackupExtension
            Init(modelFileName, Path.Combine(directory, fileName + BackupExtension), false);
        }

        /// <summary>
        /// Do a backup of all the model files
        /// </summary>
        public void DoBackup(IEnumerable<string> subFolders, IEnumerable<string> additionalFiles)
        {
            DoBackupInternal(subFolders, additionalFiles);
        }

       /// <summary>
        /// Check if the backup is in sync or the health of the backup.
        /// </summary>
        /// <see cref="SYNCRES_INVALID_MODEL"/>
        /// <see cref="SYNCRES_MODEL_NOT_PRESENT"/>
        /// <see cref="SYNCRES_BACKUP_IS_NEWER"/>
        /// <see cref="SYNCRES_OK"/>
        /// <see cref="SYNCRES_BACKUP_IS_OLDER"/>
        /// <see cref="SYNCRES_BACKUP_NOT_PRESENT"/>
        /// <see cref="SYNCRES_INVALID_BACKUP"/>
        /// <returns></returns>
        public short IsBackupInSync()
        {
            // Only the model's .GDTasks file is compared. For example, road.quadri is checked
            // through road.GDTasks, and the zip entry name must equal road.GDTasks, ignoring case.
            // If no matching entry is found, or an exception is logged before retVal changes, the
            // result stays SYNCRES_INVALID_BACKUP.
            FileStream fileStream = null;
            ZipInputStream inputStream = null;
            ZipEntry zipEntry = null;

            short retVal = SYNCRES_INVALID_BACKUP;
            String GDTaskFileName = null;
            String GDTaskFileNameFilter = null;

            try
            {
                GDTaskFileName = Path.ChangeExtension(m_modelFileName.FullName, ".GDTasks");

                // Get the filtered filename to use when searching in the backup zip.
                GDTaskFileNameFilter = Path.GetFileName(GDTaskFileName);

                if (!File.Exists(m_zipFileName))
                {
                    // With no zip, the result is SYNCRES_OK only if there is no .GDTasks file
                    // either; if the file exists, the backup is reported missing.
                    return (File.Exists(GDTaskFileName) ? SYNCRES_BACKUP_NOT_PRESENT : SYNCRES_OK);
                }

                if (!File.Exists(GDTaskFileName))
                {
                    return SYNCRES_MODEL_NOT_PRESENT;
                }

                fileStream = File.OpenRead(m_zipFileName);
                inputStream = new ZipInputStream(fileStream);
                try
                {
                    // Stops at the first entry whose name matches; any later entries with the same
                    // name are not read.
                    while (null != (zipEntry = inputStream.GetNextEntry()))
                    {
                        if (!String.Equals(zipEntry.FileName, GDTaskFileNameFilter, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        DateTime backupModificationTime = zipEntry.LastModified;
                        DateTime currentModificationTime = File.GetLastWriteTime(GDTaskFileName);

                        TimeSpan diffTime = (currentModificationTime - backupModificationTime);
                        double diffSecond = diffTime.TotalSeconds;
                        // Differences under 3 seconds in either direction count as in sync. For
                        // example, a file on disk at 10:00:05 against a backup entry at 10:00:00
                        // gives +5 s, which returns SYNCRES_BACKUP_IS_OLDER, while −5 s returns
                        // SYNCRES_BACKUP_IS_NEWER.
                        if (System.Math.Abs(diffSecond) < 3D) // less than 3 second diff, therefore we say the backup is in sync.
                        {
                            retVal = SYNCRES_OK;
                        }
                        else if (diffSecond > 0D)
                        {
                            retVal = SYNCRES_BACKUP_IS_OLDER;
                        }
                        else
                        {
                            retVal = SYNCRES_BACKUP_IS_NEWER;
                        }
                        break;
                    }
                }
                finally
                {
                    inputStream.Close();
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Exception occurred in IsBackupInSync", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Rolls the model back to backup state. That is, overwrites the current files with the backed up versions.
        /// </summary>
        /// <returns></returns>
        public Boolean DoRollBack()
        {
            if (!File.Exists(m_zipFileName))
            {
                m_Log.WarnFormat("Couldn't do rollback. The zip file '{0}' doesn't exist.", m_zipFileName);
                return false;
            }

            String parentDirectory = m_modelFileName.DirectoryName;
            ZipFile zipFile = null;
            Boolean retVal = false;
            FileInfo currentFileInfo;
            FileInfo tmpFilePath;
            FileInfo pendingOverwritePath;
            ZipException zipEx = null;

            // The sub-model directory is removed before anything is extracted. If that fails, the
            // rollback stops and returns false without touching the zip.
            if (!QuadriModel.DeleteSubModelDirectory(m_modelFileName))
            {
                return false;
            }


            try
            {
                // An unreadable archive is logged and reported as false. An exception thrown
                // during extraction is not caught here: it propagates after the zip is disposed,
                // and no false is returned in that case.
                zipFile = new ZipFile(m_zipFileName);
            }
            catch (ZipException zipException)
            {
                zipEx = zipException;

                m_Log.Error(String.Format("ZipException during Rollback of '{0}'", m_zipFileName), zipEx);
                return false;
            }
            {
                try
                {
                    foreach (ZipEntry entry in zipFile)
                    {
                        // Each entry is mapped to a path under the model's directory using the
                        // relative name stored in the zip.
                        currentFileInfo = new FileInfo(Path.Combine(parentDirectory, entry.FileName));

                        // The rollback ignore rules apply only to files that already exist. For
                        // example, a missing .Server.xml is still restored from the zip, while an
                        // existing one is kept.
                        if (currentFileInfo.Exists && IsIgnoredOnRollBack(currentFileInfo))
                        {
                            continue;
                        }

                        // Leftover .tmp and .PendingOverwrite files next to the target are deleted
                        // first. The read-only flag is cleared beforehand, because FileInfo.Delete
                        // refuses read-only files.
                        tmpFilePath = (new FileInfo(String.Format("{0}.tmp", currentFileInfo.FullName)));
                        if (tmpFilePath.Exists)
                        {
                            if (tmpFilePath.IsReadOnly)
                            {
                                m_Log.DebugFormat("File '{0}' is readonly removing before deleting file..", tmpFilePath.FullName);
                                tmpFilePath.IsReadOnly = false;
                            }
                            tmpFilePath.Delete();
                            m_Log.DebugFormat("DELETE .tmp file '{0}'", tmpFilePath.FullName);
                        }

                        pendingOverwritePath = (new FileInfo(String.Format("{0}.PendingOverwrite", currentFileInfo.FullName)));
                        if (pendingOverwritePath.Exists)
                        {
                            if (pendingOverwritePath.IsReadOnly)
                            {
                                m_Log.DebugFormat("File '{0}' is readonly removing before deleting file..", pendingOverwritePath.FullName);
                                pendingOverwritePath.IsReadOnly = false;
                            }
                            pendingOverwritePath.Delete();
                            m_Log.DebugFormat("DELETE .PendingOverwrite file '{0}'", pendingOverwritePath.FullName);
                        }
                        
                        m_Log.DebugFormat("Extract entry {0} to file {1}", entry.FileName, currentFileInfo.FullName);
                        ExtractEntry(currentFileInfo, parentDirectory, entry, zipFile);
                    }
                }
                finally
                {
                    zipFile.Dispose();
                }
                // Reached only when every entry has been handled or skipped without an exception.
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// The path to the model file
        /// </summary>
        public String ModelFileName
        {
            get
            {
                return m_modelFileName.FullName;
            }
        }

        /// <summary>
        /// The path to the zip file that is being used as backup
        /// </summary>
        public String ZipFileName
        {
            get
            {
                return m_zipFileName;
            }
        }

        /// <summary>
        /// Entries in m_IgnoreList are matched as name suffixes, ignoring case, so ".tmp" matches
        /// "road.quadri.tmp" and "Thumbs.db" matches that file in any folder. m_IgnoreRollBackList
        /// adds .Server.xml, which is skipped only when rolling back.
        /// </summary>
        private void Init(String modelFileName, String zipFileName, Boolean includeBackupFile)
        {
            this.m_modelFileName = new FileInfo(modelFileName);

            m_IgnoreList = new List<String>();
            m_IgnoreList.Add("Thumbs.db");
            if (!includeBackupFile)
            {
                m_IgnoreList.Add(BackupExtension);
            }
            m_IgnoreList.Add(".zquadrimodel");
            m_IgnoreList.Add(".npBinder");
            m_IgnoreList.Add(".tmp");
            m_IgnoreList.Add(".PendingOverwrite");
            m_IgnoreList.Add(".InTransaction");

            m_IgnoreRollBackList = new List<string>();
            m_IgnoreRollBackList.Add(".Server.xml");

            m_zipFileName = zipFileName;
        }

        private void DoBackupInternal(IEnumerable<String> subFolders, IEnumerable<String> additionalFiles)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The list is built in full before the zip is written. Files are added in this order:
            // model-named files, the sub-model directory, sub-folders, then additional files.
            List<FileInfo> allFiles = GetAllBackupableFiles(subFolders, additionalFiles);
            CreateOrOverwriteZipBackup(allFiles);

            stopWatch.Stop();

            TimeSpan ts = stopWatch.Elapsed;

            m_Log.DebugFormat("Backing up the project took {0} seconds. [{1}]",
                ts.TotalSeconds, m_zipFileName);
        }

        private Boolean IsIgnored(FileInfo fileInfo)
        {
            // Hidden or system files are skipped before any name check, both on backup and on
            // rollback.
            if (0 != (fileInfo.Attributes & (FileAttributes.Hidden | FileAttributes.System)))
            {
                m_Log.InfoFormat("Backup ignored the file '{0}' because of attributes ({1})", fileInfo.FullName, fileInfo.Attributes);
                return true;
            }

            String fileName = fileInfo.Name;
            foreach (String ext in m_IgnoreList)
            {
                if (fileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                {
                    m_Log.InfoFormat("Backup ignored the file '{0}'", fileInfo);
                    return true;
                }
            }
            return false;
        }

        private Boolean IsIgnoredOnBackup(FileInfo fileInfo)
        {
            return IsIgnored(fileInfo);
        }

        private Boolean IsIgnoredOnRollBack(FileInfo fileInfo)
        {
            // Anything skipped on backup is also skipped on rollback, and the rollback-only
            // suffixes are checked on top of that.
            if(IsIgnored(fileInfo))
            {
                return true;
            }

            String fileName = fileInfo.Name;
            foreach (String ext in m_IgnoreRollBackList)
            {
                if (fileName.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                {
                    m_Log.InfoFormat("Rollback ignored the file '{0}'", fileInfo);
                    return true;
                }
            }

            return false;
        }

        private IEnumerable<FileInfo> GetFilesInFolder(DirectoryInfo folder)
        {
            // A missing folder contributes no files instead of throwing. An existing folder is
            // searched through all of its subdirectories.
            if (!folder.Exists)
            {
                return new FileInfo[0];
            }

            List<FileInfo> allFiles = new List<FileInfo>();

            FileInfo[] infos = folder.GetFiles("*", SearchOption.AllDirectories);

            for (int i = 0; i < infos.Length; i++)
            {
                FileInfo info = infos[i];

                if (!IsIgnoredOnBackup(info))
                {
                    allFiles.Add(info);
                }
            }

            return allFiles;
        }

        /// <summary>
        /// Discovers all files that are part of the dataset.
        /// </summary>
        /// <returns>The list of all files.</returns>
        private List<FileInfo> GetAllBackupableFiles(IEnumerable<String> subFolders, IEnumerable<String> additionalFiles)
        {
            // Takes files in the model's directory that share its base name. For example, for
            // road.quadri the pattern road.* matches road.quadri and road.GDTasks, but not files
            // in subdirectories.
            FileInfo[] currentFiles = m_modelFileName.Directory.GetFiles(String.Format("{0}.*", Path.GetFileNameWithoutExtension(this.m_modelFileName.Name)));

            List<FileInfo> allFiles = new List<FileInfo>();

            for (int i = 0; i < currentFiles.Length; i++)
            {
                FileInfo info = currentFiles[i];

                if (!IsIgnoredOnBackup(info))
                {
                    allFiles.Add(info);
                }
            }

            string QDataModelFolderPath = QuadriModel.GetSubModelDirectoryPath(m_modelFileName);

            allFiles.AddRange(GetFilesInFolder(new DirectoryInfo(QDataModelFolderPath)));

            // subFolders is enumerated without a null check, so it must not be null. Each entry is
            // resolved relative to the model's directory.
            foreach(string subFolder in subFolders)
            {
                var folder = new DirectoryInfo(Path.Combine(this.m_modelFileName.Directory.FullName, subFolder));

                allFiles.AddRange(GetFilesInFolder(folder));
            }

            if (null != additionalFiles)
            {
                FileInfo currentFile;
                // Additional files are resolved relative to the model's directory. Files that do
                // not exist are skipped silently, and the ignore rules still apply to the rest.
                foreach(String file in additionalFiles)
                {
                    currentFile = new FileInfo(Path.Combine(this.m_modelFileName.Directory.FullName, file));
                    if (!currentFile.Exists) continue;

                    if (!IsIgnoredOnBackup(currentFile))
                    {
                        allFiles.Add(currentFile);
                    }
                }
            }
                

            return allFiles;
        }

        private void ExtractEntry(FileInfo fileInfo, String path, ZipEntry entry, ZipFile zipFile)
        {
            FileAttributes attributes;
            DirectoryInfo directory = fileInfo.Directory;

            try
            {
                // The target folder is created because the sub-model directory may have been
                // deleted just before. A read-only target has that flag cleared, so the silent
                // overwrite can replace it.
                if (!directory.Exists) directory.Create();
                if (fileInfo.Exists)
                {
                    attributes = fileInfo.Attributes;
                    if (0 != (attributes & FileAttributes.ReadOnly))
                    {
                        fileInfo.Attributes = (attributes & ~FileAttributes.ReadOnly);
                    }
                }
                entry.Extract(path, ExtractExistingFileAction.OverwriteSilently);
            }
            catch (Exception ex)
            {
                // The target path is attached to the exception, and the exception is rethrown with
                // its original stack trace.
                ex.Data["Filename"] = fileInfo.FullName;
                throw;
            }
        }

        private void RecursivelyDeleteTmpFiles(String DirectoryName)
        {
            DirectoryInfo directory = new DirectoryInfo(DirectoryName);
            // Deletes every *.tmp file in the directory tree, including read-only ones, without
            // clearing their read-only flag first.
            FileInfo[] infos = directory.GetFiles("*.tmp", SearchOption.AllDirectories);

            foreach (FileInfo info in infos)
            {
                info.Delete();
                m_Log.DebugFormat("DELETE .tmp file '{0}'", info.FullName);
            }
        }
    }
}
