/*
 * Collects diagnostic files for a crash into a timestamped report folder, compresses them and
 * registers the error. GetCrashReportFolder creates the folder. ExportLogFilesAsync then starts
 * the event-log export on a thread-pool task and, while it runs, writes the exception text and
 * state-machine log and copies the settings, server-access, mworld and MergeReceive files.
 * ExportLogFilesFinalStep adds the log4net appender files. PrepareFileList zips whatever files are
 * in the folder at the time it runs, so it must come after all the copies and after the returned
 * event-log task finishes. The only state these static methods share is the class logger.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;

namespace Cyvovo.Novapoint.Forms.ErrorReport
{
    /// <summary>
    /// Every helper is static; the form instance itself holds nothing but the layout set in
    /// InitializeComponent.
    /// </summary>
    internal class ExceptionReportHelper : Form
    {
        /// <summary>
        /// Each file keeps its own name in the target folder and overwrites what is there, so two
        /// sources with the same name leave only the last one. A failure is logged and the loop
        /// moves on to the next file.
        /// </summary>
        internal static void CopyAdditionalFiles(IEnumerable<string> files, string temporaryDirectory)
        {
            foreach (string filePath in files)
            {
                try
                {
                    var fileInfo = new FileInfo(filePath);
                    File.Copy(filePath, Path.Combine(temporaryDirectory, fileInfo.Name), true);
                }
                catch (Exception ex)
                {
                    m_Log.Error(@"Exception while trying to copy additional files!", ex);
                }
            }
        }

        /// <summary>
        /// The returned task is the event-log export, which may still be writing into the folder
        /// when this method returns; the file copies below run synchronously on the caller's thread
        /// in the meantime.
        /// </summary>
        internal static Task ExportLogFilesAsync(string exportFolder, string exceptionText)
        {
            m_Log.InfoFormat("Exporting log files to {0}", exportFolder);

            m_Log.Debug($"ExportEventViewerLogs to {exportFolder}");
            // Started first so the slow event-log read overlaps the local file work.
            var exportEventTask = Task.Run(() => ExportEventViewerLogs(exportFolder));

            // Export exceptions
            string exceptionFile = Path.Combine(exportFolder, "Exception.txt");
            string logFile = Path.Combine(exportFolder, "FSMLog.txt");

            // WriteToFile appends, so an existing Exception.txt gets this text added at its end.
            WriteToFile(exceptionText, exceptionFile);
            // FSMLog.txt is created only when a current state machine exists and has messages.
            if (ApplicationBase.Instance.FsmManager.Current != null && ApplicationBase.Instance.FsmManager.Current.HasLogMessages)
            {
                WriteToFile(String.Join(Environment.NewLine, ApplicationBase.Instance.FsmManager.Current.GetLogMessages()), logFile);
            }

            m_Log.Debug($"CopyUserSettingsFile to {exportFolder}");
            CopyUserSettingsFile(exportFolder);

            m_Log.Debug($"CopyServerAccessLogFiles to {exportFolder}");
            CopyServerAccessLogFiles(exportFolder);

            m_Log.Debug($"CopyMworldFile to {exportFolder}");
            CopyMworldFile(exportFolder);

            m_Log.Debug($"CopyMergeReceiveFile to {exportFolder}");
            CopyMergeReceiveFile(exportFolder);

            return exportEventTask;
        }

        internal static void ExportEventViewerLogs(string exportFolder)
        {
            string eventLogPath = Path.Combine(exportFolder, @"Quadri_EventViewerLog_24.xml");
            try
            {
                // Errors are only logged, so a failed event-log read never faults the returned
                // task.
                EventViewerHandler.ExportAsXml("Quadri", 96, eventLogPath);
            }
            catch (Exception ex)
            {
                m_Log.Error($"{ex.GetType().Name} thrown when reading Event Log", ex);
            }
        }

        /// <summary>
        /// Unlike the other copy steps, CopyLogFiles has no try/catch, so copy errors reach the
        /// caller.
        /// </summary>
        internal static void ExportLogFilesFinalStep(string exportFolder)
        {
            CopyLogFiles(exportFolder);
        }

        private static async Task DownloadFileAsync(string exportFolder, string url)
        {
            // The local name is the URL's file name with its extension replaced, e.g. a URL ending
            // in "access.txt" saves as "access.log".
            string fileName = Path.GetFileNameWithoutExtension(url) + ".log";
            var localFile = Path.Combine(exportFolder, fileName);

            try
            {
                using (var webClient = new DownloadLogWebClient())
                {
                    webClient.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                    webClient.Credentials = CredentialCache.DefaultNetworkCredentials;

                    webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;

                    // The URL is stored in the query string so the completion handler can read it
                    // back from the sender; WebClient also appends this query to the request.
                    webClient.QueryString.Add("fileName", url);

                    await webClient.DownloadFileTaskAsync(new Uri(url), localFile);
                }
            }
            catch (Exception e)
            {
                // Download failures are logged as warnings and not rethrown.
                m_Log.Warn($"Download '{url}' failed!", e);
            }
        }

        /// <summary>
        /// Logs only successful downloads; failed ones are logged by the catch in
        /// DownloadFileAsync.
        /// </summary>
        private static void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            var webClient = (WebClient)sender;
            string fileName = webClient.QueryString["fileName"];

            if (e.Error != null)
            {
                return;
            }

            m_Log.Debug($"Download '{fileName}' completed.");
        }

        private static void CopyMergeReceiveFile(string temporaryDirectory)
        {
            try
            {
                // Looks in the "qg4" subfolder of the user temp path and copies only if the file
                // exists, overwriting any earlier copy.
                var fileInfo = new FileInfo(Path.Combine(Path.GetTempPath(), @"qg4", "MergeReceive.log"));
                if (fileInfo.Exists)
                {
                    File.Copy(fileInfo.FullName, Path.Combine(temporaryDirectory, fileInfo.Name), true);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error(@"Exception while trying to copy MergeReceive.log", ex);
            }
        }


        internal static string WriteInputFile(string outputPath, string outputFileName, string body)
        {
            string inputfn = Path.Combine(outputPath, outputFileName);

            // Opens with append false, so an existing file is replaced; Encoding.UTF8 makes the
            // writer emit a byte-order mark first.
            var status = new StreamWriter(inputfn, false, Encoding.UTF8);
            status.Write(body);
            status.Close();

            return inputfn;
        }

        /// <summary>
        /// The base exception's message is the error summary, and the hash string is computed from
        /// the full exception. Any exception from RegisterError propagates; otherwise the result is
        /// always "1".
        /// </summary>
        internal static async Task<string> SendReport(Exception crashException, bool exAlreadyHandled, List<string> logFiles)
        {
            var errorRep = new ExceptionHandler.ErrorReporter();
            await errorRep.RegisterError(crashException.GetBaseException().Message, crashException, logFiles, ExceptionHelper.GetExceptionHashCodeString(crashException), exAlreadyHandled, null, null);

            return "1";
        }

        private static void CopyLogFiles(string path)
        {
            var appenderFiles = ApplicationBase.AppenderFiles;
            // An empty appender list leaves a placeholder text file, so the report shows that no
            // log files were found.
            if (appenderFiles != null && appenderFiles.Count == 0)
            {
                WriteToFile("No appenders found", Path.Combine(path, "No Appenders found.txt"));
                return;
            }

            foreach (var file in appenderFiles)
            {
                // File.Copy without overwrite throws if a file of this name is already in the
                // folder.
                var fileToSave = Path.Combine(path, file.Name);

                // Copy file to exception folder
                File.Copy(file.FullName, fileToSave);
            }
        } //copyLogFiles

        private static void CopyMworldFile(string temporaryDirectory)
        {
            try
            {
                // The two numbered logs each have their own try block, so failing to copy the
                // first does not skip the second.
                var fileInfo = new FileInfo(Path.Combine(Path.GetTempPath(), @"mworld.log.1"));
                if (fileInfo.Exists)
                {
                    File.Copy(fileInfo.FullName, Path.Combine(temporaryDirectory, fileInfo.Name), true);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format(@"Exception while trying to copy mworld.log.1"), ex);
            }

            try
            {
                var fileInfo = new FileInfo(Path.Combine(Path.GetTempPath(), @"mworld.log.2"));
                if (fileInfo.Exists)
                {
                    File.Copy(fileInfo.FullName, Path.Combine(temporaryDirectory, fileInfo.Name), true);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format(@"Exception while trying to copy mworld.log.2"), ex);
            }
        }

        private static void CopyServerAccessLogFiles(string temporaryDirectory)
        {
            try
            {
                // The whole loop sits in one try, so the first failed copy stops the remaining
                // server files from being copied.
                List<string> servers = QuadriBIMClientAPI.Model.ServerManagerFactory.Instance().getLogfileNames();

                foreach (string fileName in servers)
                {
                    string name = Path.GetFileName(fileName);

                    // Path.GetFileName returns null only for a null path, so this check skips null
                    // entries in the list.
                    if ((fileName != null) && (name != null))
                        File.Copy(fileName, Path.Combine(temporaryDirectory, name), true);
                    else
                        m_Log.DebugFormat("Skipped copying server access file {0}", fileName);
                }
            }
            catch (Exception ex)
            {
                m_Log.Error(string.Format(@"Exception while trying to copy server access files"), ex);
            }
        }

        private static void CopyUserSettingsFile(string temporaryDirectory)
        {
            // A null SettingsFilename gives a null name here, which takes the skip branch below.
            string settingFilename = Path.GetFileName(ApplicationBase.Instance.Configuration.SettingsFilename);
            try
            {
                if (settingFilename != null)
                    File.Copy(ApplicationBase.Instance.Configuration.SettingsFilename, Path.Combine(temporaryDirectory, settingFilename), true);
                else
                    m_Log.Debug(@"Skipped copying user settings");
            }
            catch (Exception ex)
            {
                m_Log.Error(@"Exception while trying to copy user settings!", ex);
            }
        }

        internal static string GetCrashReportFolder()
        {
            // Falls back to a folder under the temp path when there is no application instance or
            // configuration, or no log path is set.
            var logFolder = ApplicationBase.Instance?.Configuration?.ApplicationLogPath ?? Path.Combine(Path.GetTempPath(), "ExampleVendor");
            // The 14-digit timestamp is to the second; two reports in the same second share one
            // folder, because CreateDirectory does not fail when the folder already exists.
            var temporaryDirectory = Path.Combine(logFolder, "CrashReports", DateTime.Now.ToString("yyyyMMddHHmmss"));
            Directory.CreateDirectory(temporaryDirectory);

            m_Log.Info($"Using crash report folder '{temporaryDirectory}'.");
            return temporaryDirectory;
        }

        private static void OpenExplorer(string exceptionFile)
        {
            // The /select switch opens the containing folder with the file highlighted.
            string args = "/select, " + exceptionFile;
            System.Diagnostics.Process.Start("explorer.exe", args);
        }

        private static void WriteToFile(string msg, string file)
        {
            // AppendText creates the file if it is missing.
            using (var sw = File.AppendText(file))
            {
                sw.WriteLine(msg);
                sw.Close();
            }
        }

        /// <summary>
        /// Each file in the folder ends up in the list in one of three forms: the original when its
        /// extension is in the skip list, its zip when compression worked, or a ".ZipFailed" text
        /// note when zipping threw.
        /// </summary>
        internal static List<string> PrepareFileList(string path, List<string> skipCompression)
        {
            var reportFileList = new List<string>();

            var files = Directory.GetFiles(path, "*.*");
            foreach (var file in files)
            {
                var ext = Path.GetExtension(file);
                // The lowercased extension is tested for containing each entry, so ".ZIP" matches
                // an entry ".zip"; entries with capital letters can never match.
                if (ext != null && skipCompression.Any(ext.ToLower().Contains))
                {
                    reportFileList.Add(file);
                    continue;
                }

                // The zip name appends to the full name, e.g. "a.log" becomes "a.log.zip".
                var zipFile = file + ".zip";
                try
                {
                    ZipFile(file, zipFile);
                    if (File.Exists(zipFile))
                    {
                        reportFileList.Add(zipFile);
                        // The original is deleted only after its zip is confirmed on disk.
                        File.Delete(file);
                    }
                    else
                    {
                        m_Log.WarnFormat("Zip file don't exist. File skipped '{0}'", zipFile);
                    }
                }
                catch (Exception exception)
                {
                    // The note is written next to the failed file; the original stays in the
                    // folder but is not added to the list.
                    var outputPath = Path.GetDirectoryName(file);
                    var exceptionFileName = GetTempFile(outputPath, Path.GetFileName(file) + ".ZipFailed");
                    var msg = new StringBuilder();
                    msg.AppendLine("FileName: " + file);
                    msg.AppendLine("Exception: " + exception.ToString());
                    File.WriteAllText(exceptionFileName, msg.ToString());
                    reportFileList.Add(exceptionFileName);
                }
            }

            return reportFileList;
        }

        internal static bool ZipFile(string sourceFile, string destFile)
        {
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // A threshold of -1 turns off DotNetZip's parallel deflate, so compression runs on
                // one thread.
                zip.ParallelDeflateThreshold = -1;
                // The empty directory path puts the entry at the archive root, without the source
                // folder structure.
                zip.AddFile(sourceFile, "");
                zip.Save(destFile);
            }
            return File.Exists(destFile);
        }

        /// <summary>
        /// Returns the first free name: "x.txt", then "x_2.txt", "x_3.txt" and so on, because ++i
        /// makes the first suffix 2.
        /// </summary>
        private static string GetTempFile(string path, string fileName)
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Path.GetTempPath();
            }

            var exceptionFileName = Path.Combine(path, string.Format("{0}{1}", fileName, ".txt"));
            var i = 1;
            while (File.Exists(exceptionFileName))
            {
                exceptionFileName = Path.Combine(path, string.Format("{0}_{1}{2}", fileName, ++i, ".txt"));
            }
            return exceptionFileName;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(276, 236);
            this.Name = "ExceptionReportHelper";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The logger is named after the declaring type and is shared by all the static methods.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
