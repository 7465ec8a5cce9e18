/*
 * Finds downloaded Quadri workset files on disk and wraps each in a ServerWorksetFile that records
 * its path and file timestamps. ServerWorksetHelper searches the configured download folder and
 * all of its subfolders for files with a given extension. GetWorksetOlderThan runs that search for
 * '.QuadriModel' files and keeps those last written before a cutoff set a given number of days
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.UnitConfiguration;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.QuadriDCM
{
    public class ServerWorksetFile
    {
        private readonly string m_Filename;
        private readonly DateTime m_CreationTime;
        private readonly DateTime m_LastAccessTime;
        private readonly DateTime m_LastWriteTime;
        private readonly QuadriBIMClientAPI.Model.ServerProperties m_ServerProperties;

        /// <summary>
        /// The timestamps are read once, here, from FileInfo, and do not follow later changes to
        /// the file.
        /// </summary>
        public ServerWorksetFile(string filename)
        {
            m_Filename = filename;

            // File properties
            FileInfo fi = new FileInfo(filename);
            m_CreationTime = fi.CreationTime;
            m_LastAccessTime = fi.LastAccessTime;
            m_LastWriteTime = fi.LastWriteTime;
        }

        public string Filename => m_Filename;
        public DateTime CreationTime => m_CreationTime;
        public DateTime LastAccessTime => m_LastAccessTime;
        public DateTime LastWriteTime => m_LastWriteTime;
        public QuadriBIMClientAPI.Model.ServerProperties ServerProperties => m_ServerProperties;

        public override string ToString()
        {
            return FindFilenameWithoutPathAndExtension(m_Filename);
        }

        /// <summary>
        /// Find filename without path and extension
        /// </summary>
        private string FindFilenameWithoutPathAndExtension(string fullFilename)
        {
            // Takes the name part only, then removes '.QuadriModel' with a case-sensitive replace;
            // e.g. 'C:\Down\Bridge.QuadriModel' gives 'Bridge'.
            FileInfo fInfo = new FileInfo(fullFilename);
            string filename = fInfo.Name;
            filename = filename.Replace(".QuadriModel", "");
            return filename;
        }
    }

    public class ServerWorksetHelper
    {
        /// <summary>
        /// The logger is named after the declaring type, ServerWorksetHelper.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The folder, under a server's folder of the download folder, that the worksets downloaded from the server
        /// are put in.
        /// </summary>
        public const string JobFolderName = "Worksets";

        public static List<ServerWorksetFile> GetWorksetOlderThan(int days)
        {
            List<string> filesLocal = GetAllFilesRecursive(".QuadriModel");

            // The cutoff is local now minus days; with days = 30, a file last written 31 days ago
            // qualifies, while one written exactly at the cutoff does not, because the test is
            // strict.
            DateTime daysAgo = DateTime.Now.AddDays(-days);
            List<ServerWorksetFile> filesOlderThan = filesLocal.Select(filename => new ServerWorksetFile(filename)).Where(w => w.LastWriteTime < daysAgo).ToList();

            return filesOlderThan;
        }

        public static List<string> GetAllFilesRecursive(string fileExtension)
        {
            var list = new List<string>();
            // The root comes from NovapointConfiguration, and the search pattern is '*' plus the
            // extension, e.g. '*.QuadriModel', matched in every subfolder.
            string rootFolder = NovapointConfiguration.DownloadFromServerCustomDownloadPath;
            string searchPattern = string.Format("*{0}", fileExtension);

            if (Directory.Exists(rootFolder))
            {
                list = Directory.GetFiles(rootFolder, searchPattern, SearchOption.AllDirectories).ToList();

                if (list.Count == 0)
                {
                    m_Log.DebugFormat("Found 0 files in folder '" + rootFolder + "'.");
                }
            }
            else
            {
                // A missing folder is not treated as an error: it is logged at debug level and the
                // empty list is returned.
                m_Log.DebugFormat("Folder '" + rootFolder + "' does not exist.");
            }

            return list;
        }
    }
}
