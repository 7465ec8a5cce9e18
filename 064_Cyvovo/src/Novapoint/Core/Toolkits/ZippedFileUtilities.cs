using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.ConnectionModel;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.TcConnect.TcService;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    public class ZippedFileUtilities
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string CheckForSubstituteFileName(string outputFilename)
        {
            string extension = Path.GetExtension(outputFilename);
            if (extension != ".QuadriModel" && extension != ".zQuadriModelBackup")
            {
                return string.Empty;
            }
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(outputFilename);
            string directoryName = Path.GetDirectoryName(outputFilename);
            string str = directoryName + Path.DirectorySeparatorChar + fileNameWithoutExtension + Path.DirectorySeparatorChar + fileNameWithoutExtension + ".zQuadriModelBackup";
            return str;
        }

        public static bool UnZippIfZipped(
          ref List<SelectedFileInfo> fileInfos,
          ref OpenFileToolOptions fileOptions)
        {
            if (fileInfos == null || !fileInfos.Any<SelectedFileInfo>())
            {
                return true;
            }

            string filePath = fileInfos[0].FilePath;
            string extension = Path.GetExtension(filePath);
            if (extension != ".zQuadriModelBackup")
            {
                return true;
            }

            string directoryName = Path.GetDirectoryName(filePath);
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
            string str1 = directoryName + Path.DirectorySeparatorChar + fileNameWithoutExtension + Path.DirectorySeparatorChar;
            string str2 = str1 + fileNameWithoutExtension + ".QuadriModel";
            fileOptions.IsZipped = true;
            if (fileOptions.ImportFromConnection)
            {
                fileOptions.ZipFilename = Path.GetFileName(filePath);
            }
            else
            {
                fileOptions.ZipFilename = filePath;
            }

            try
            {
                if (Directory.Exists(str1))
                {
                    RemoveDirectory(str1);
                }

                Directory.CreateDirectory(str1);
                ZipFile.ExtractToDirectory(filePath, str1);
                fileInfos[0].FilePath = str2;
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .ErrorFormat(Resources.UnableToUnzip, Path.GetFileName(filePath), str1);
                m_Log.ErrorFormat("Exception when creating folder or unzipping file: {0}", (object)ex.Message);
                return false;
            }
            return true;
        }

        public static bool UnZippIfZipped(
          ref Collection<string> files,
          ref OpenFileToolOptions fileOptions)
        {
            if (files == null || !files.Any<string>())
            {
                return true;
            }

            string file = files[0];
            string extension = Path.GetExtension(file);
            if (extension != ".zQuadriModelBackup")
            {
                return true;
            }

            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file);
            string str1;
            if (fileOptions.ImportFromConnection)
            {
                str1 = ConnectAccessController.OutputPathBase;
                fileOptions.ZipFilename = Path.GetFileName(file);
            }
            else
            {
                str1 = NovapointConfiguration.TempFolder;
                fileOptions.ZipFilename = file;
            }
            string str2 = str1 + Path.DirectorySeparatorChar + fileNameWithoutExtension + Path.DirectorySeparatorChar;
            string str3 = str2 + fileNameWithoutExtension + ".QuadriModel";
            fileOptions.IsZipped = true;
            fileOptions.Filenames.Clear();
            fileOptions.Filenames.Add(str3);
            files = fileOptions.Filenames;
            try
            {
                if (Directory.Exists(str2))
                {
                    RemoveDirectory(str2);
                }

                Directory.CreateDirectory(str2);
                ZipFile.ExtractToDirectory(file, str2);
                files = new Collection<string>();
                files.Add(str3);
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .ErrorFormat(Resources.UnableToUnzip, Path.GetFileName(file), str2);
                m_Log.ErrorFormat("Exception when creating folder or unzipping file: {0}", (object)ex.Message);
                return false;
            }
            return true;
        }

        public static bool UnZippIfZipped(ref OpenFileToolOptions fileOptions)
        {
            Collection<string> files = fileOptions.Filenames;
            bool flag = UnZippIfZipped(ref files, ref fileOptions);
            return files.Any<string>() ? flag : false;
        }

        public static bool UnZippIfZipped(ref string file)
        {
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }

            string path = file;
            string extension = Path.GetExtension(path);
            if (extension != ".zQuadriModelBackup")
            {
                return true;
            }

            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(path);
            string str1 = NovapointConfiguration.TempFolder;
            string str2 = str1 + Path.DirectorySeparatorChar + fileNameWithoutExtension + Path.DirectorySeparatorChar;
            string str3 = str2 + fileNameWithoutExtension + ".QuadriModel";
            try
            {
                if (Directory.Exists(str2))
                {
                    RemoveDirectory(str2);
                }

                Directory.CreateDirectory(str2);
                ZipFile.ExtractToDirectory(path, str2);
                file = str3;
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .ErrorFormat(Resources.UnableToUnzip, Path.GetFileName(path), str2);
                m_Log.ErrorFormat("Exception when creating folder or unzipping file: {0}", (object)ex.Message);
                return false;
            }
            return true;
        }

        public static void CleanupUnzippedTempFiles(OpenFileToolOptions fileOptions)
        {
            if (!fileOptions.IsZipped)
            {
                return;
            }

            string path = NovapointConfiguration.TempFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fileOptions.ZipFilename);
            if (!Directory.Exists(path))
            {
                return;
            }

            RemoveDirectory(path);
        }

        public static void CleanupUnzippedTempFiles(string filename)
        {
            string path = NovapointConfiguration.TempFolder + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(filename);
            if (!Directory.Exists(path))
            {
                return;
            }

            RemoveDirectory(path);
        }

        public static void CleanupConnectedTempFiles(OpenFileToolOptions fileOptions)
        {
            if (!fileOptions.ImportFromConnection)
            {
                return;
            }

            string outputPathBase = ConnectAccessController.OutputPathBase;
            if (!Directory.Exists(outputPathBase))
            {
                return;
            }

            RemoveDirectory(outputPathBase);
        }

        public static void RemoveDirectory(string baseFolder)
        {
            try
            {
                // Reset the read-only attribute on all the files in the folder since sometimes 
                // unzipping the files can set the read-only attribute on the files which will 
                // cause the Directory.Delete() to throw an exception.
                ResetReadOnlyAttributes(baseFolder);
                Directory.Delete(baseFolder, true);
            }
            catch (Exception ex)
            {
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).WarnFormat(Resources.UnableToDeleteFolder, (object)baseFolder);
                m_Log.ErrorFormat("Exception when deleting folder: {0}", (object)ex?.Message);
            }
        }

        private static void ResetReadOnlyAttributes(string baseFolder)
        {
            var files = new DirectoryInfo(baseFolder).EnumerateFiles("*", SearchOption.AllDirectories)
                .Where(file => ((Enum)file.Attributes).HasFlag((Enum)FileAttributes.ReadOnly));
            foreach (FileInfo fileInfo in files)
            {
                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
            }
        }
    }
}
