/*
 * Downloads preview data from a server into a local cache file, loads that file as a QuadriModel,
 * and registers the model with the data manager. Each model is tied to the task that asked for it.
 * For servers whose version has major 2, the download runs in an external executable that is found
 * through the registry. Other servers use the in-process client API, which shows a login dialog
 * when credentials are needed. The result provider first calls EnsureModelIsInLocalCache and then
 * GetModel; GetModel only loads what is already in the cache. Models are removed, and their tasks
 * unhooked, when the task is deleted, when the task's model is removed, or on Dispose.
 */
namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using QuadriBIMClientAPI.Model;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.Log;
    using Cyvovo.Core.Model;
    using Cyvovo.Core.Tools;
    using Cyvovo.Novapoint.Core;
    using Cyvovo.Novapoint.Extensions.EDS.Properties;
    using Cyvovo.Novapoint.Extensions.EDS.TaskSerializers;
    internal class QuadriDcmPreviewModelManager : IDisposable
    {
        private readonly IDataManager _dataManager;
        private readonly List<ModelItem> _items = new List<ModelItem>();
        /// <summary>
        /// Set only while RemoveItem runs, so that DataManagerOnModelRemoved ignores the removals
        /// this manager makes itself.
        /// </summary>
        private bool _updating;

        public QuadriDcmPreviewModelManager(IDataManager dataManager)
        {
            if (dataManager == null)
                throw new ArgumentNullException(nameof(dataManager));
            _dataManager = dataManager;
            _dataManager.ModelRemoved += DataManagerOnModelRemoved;
        }

        internal void EnsureModelIsInLocalCache(ToolOptions toolOptions)
        {
            var options = toolOptions as QuadriDcmPreviewToolOptions;
            if (options == null) {
                m_Log.Error(string.Format("Invalid Options!"));
                return;
            }
            // Downloads only when the cache file is missing; an existing file is reused as it is.
            // The download result is not checked here, so a failed download shows up later as a
            // null model from GetModel.
            if (!File.Exists(options.CacheFileName)) {
                DownloadModel(options);
            }
        }

        internal bool DownloadModel(ToolOptions toolOptions)
        {
            var options = toolOptions as QuadriDcmPreviewToolOptions;
            // A null QuadriVersion, or any major version other than 2, takes the in-process client
            // path.
            if (options.QuadriVersion != null && options.QuadriVersion.Major == 2) {
                return DownloadModelFromQuadri20(toolOptions);
            }
            return DownloadModelFromQuadri(toolOptions);
        }

        internal bool DownloadModelFromQuadri(ToolOptions toolOptions)
        {
            var options = toolOptions as QuadriDcmPreviewToolOptions;
            if (options == null) {
                m_Log.Error(string.Format("Invalid Options!"));
                return false;
            }

            var quadriDCM = ServerManagerFactory.Instance();
            var originalCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Subscribed only for the length of this call and unsubscribed in the finally block,
            // so repeated downloads do not stack handlers on the server manager.
            quadriDCM.CredentialsRequired += quadriDCM_CredentialsRequired;

            try {
                var cachePath = options.CacheFileName;

                // Logs out first, so getting the project goes through the credentials request
                // again instead of using an earlier session.
                quadriDCM.logout();

                m_Log.InfoFormat("Getting Server Project from URI '{0}'", options.Url);
                var sp = quadriDCM.getServerProjectFromURI(options.Url);

                // A null project means the login dialog was cancelled; this is not reported as an
                // error.
                if (sp == null) {
                    m_Log.InfoFormat("User cancelled login to '{0}'", options.Url);
                    return false;
                }
                var selection = ConvertSelectionQuery(options.PreviewQuery);
                m_Log.InfoFormat("Downloading data from server project '{0}' to '{1}'", sp.Name, cachePath);

                // A null selection is passed through when the options hold no preview query.
                quadriDCM.getData(cachePath, sp, selection);

                return true;
            }
            catch (UriFormatException uriex) {
                m_Log.Error($"{Strings.InvalidURL} ('{options.Url}'): {uriex}", uriex);
                // Only UriFormatException and ServerAccessException are caught and shown to the
                // user. Any other exception goes to the caller after the finally block has
                // restored the cursor and unhooked the handler.
                Cursor.Current = originalCur;

                UserLog.Fatal(
                    $"{Strings.InvalidURL}{Environment.NewLine}{Environment.NewLine}'{options.Url}' {Strings.InvalidURLComment}.",
                    uriex);
                return false;
            }
            catch (ServerAccessException sax) {
                m_Log.ErrorFormat("Could not access data: {0}", sax);
                Cursor.Current = originalCur;

                UserLog.Fatal(sax.Message, sax);
                return false;
            }
            finally {
                Cursor.Current = originalCur;
                quadriDCM.CredentialsRequired -= quadriDCM_CredentialsRequired;
            }
        }

        internal bool DownloadModelFromQuadri20(ToolOptions toolOptions)
        {
            var options = toolOptions as QuadriDcmPreviewToolOptions;
            if (options == null) {
                m_Log.Error(string.Format("Invalid Options!"));
                return false;
            }

            // Path.GetTempFileName creates each file empty on disk. The selection file carries the
            // query to the child process, and the error file brings a failure back; the finally
            // block deletes both.
            var errorFilename = Path.GetTempFileName();
            var selectionFilename = Path.GetTempFileName();

            var originalCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try {
                var cachePath = options.CacheFileName;
                var selection = ConvertSelectionQuery(options.PreviewQuery);
                selection.StreamSelectionPropToFile(selectionFilename);

                var downloadProc = new Process();
                var fileName = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Brimeto\Quadri API\2.0", @"ExeFile", null)?.ToString();
                // When the executable is not registered or its file is missing, the user sees a
                // fatal message and nothing is downloaded.
                if (fileName == null || !System.IO.File.Exists(fileName)) {
                    var strNewline = Environment.NewLine + Environment.NewLine;
                    var msg = string.Format(Resources.Quadri20APIMissing, strNewline, strNewline);
                    UserLog.Fatal(msg);
                    return false;
                }

                downloadProc.StartInfo.FileName = fileName;
                // The four positional arguments are the URL, the selection file, the target cache
                // file and the error file; each is quoted with QuoteArgument.
                downloadProc.StartInfo.Arguments = $"{QuoteArgument(options.Url)} {QuoteArgument(selectionFilename)} {QuoteArgument(cachePath)} {QuoteArgument(errorFilename)}";
                downloadProc.StartInfo.CreateNoWindow = true;
                downloadProc.StartInfo.UseShellExecute = false;
                downloadProc.StartInfo.RedirectStandardError = true;

                m_Log.InfoFormat("Downloading data from server project '{0}' to '{1}'", "xxx", cachePath);

                downloadProc.Start();
                // Blocks the calling thread until the external download ends.
                downloadProc.WaitForExit();

                // A nonzero exit code means the child wrote a serialized exception into the error
                // file. It is rethrown here so that the catch blocks below report it in the same
                // way as in-process errors, with ServerAccessException keeping its own type.
                if (downloadProc.ExitCode != 0) {
                    using (var errFile = File.Open(errorFilename, FileMode.Open)) {
                        var formatter = new BinaryFormatter();
                        var err = formatter.Deserialize(errFile);
                        if (err is ServerAccessException)
                            throw (ServerAccessException) err;
                        throw (Exception) err;
                    }
                }
                return true;
            }
            catch (UriFormatException uriex) {
                m_Log.Error($"{Strings.InvalidURL} ('{options.Url}'): {uriex}", uriex);
                Cursor.Current = originalCur;

                UserLog.Fatal(
                    $"{Strings.InvalidURL}{Environment.NewLine}{Environment.NewLine}'{options.Url}' {Strings.InvalidURLComment}.",
                    uriex);
                return false;
            }
            catch (ServerAccessException sax) {
                m_Log.ErrorFormat("Could not access data: {0}", sax);
                Cursor.Current = originalCur;

                UserLog.Fatal(sax.Message, sax);
                return false;
            }
            catch (Exception ex) {
                m_Log.ErrorFormat("Could not access data: {0}", ex);
                Cursor.Current = originalCur;

                UserLog.Fatal(ex.Message, ex);
                return false;
            }
            finally {
                Cursor.Current = originalCur;
                if (File.Exists(errorFilename))
                    File.Delete(errorFilename);
                if (File.Exists(selectionFilename))
                    File.Delete(selectionFilename);
            }
        }

        /// <summary>
        /// Quotes one command-line argument by the usual Windows rules. Backslashes directly before
        /// a quote are doubled and the quote gets escaped, so a"b becomes "a\"b". Trailing
        /// backslashes are doubled so they do not escape the closing quote, so C:\dir\ becomes
        /// "C:\dir\\". An empty or null value becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
                return "\"\"";
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        private static SelectionCriteriaAdv ConvertSelectionQuery(QuadriSelection previewQuery)
        {
            // A null query gives a null selection, so the in-process download runs without a
            // selection.
            if (previewQuery == null)
                return null;

            return new SelectionCriteriaAdv(previewQuery.SelectionPropertyPtr);
        }

        /// <summary>
        /// Raised by the server manager when it needs a login. The dialog is filled in with the
        /// user who is currently logged in and with the selected server's name.
        /// </summary>
        private void quadriDCM_CredentialsRequired(ref string username, ref string password)
        {
            // New password-window with last successful login password
            var loginForm = new NovapointLoginForm();
            loginForm.UserName = ServerManagerFactory.Instance().loggedInUser();
            loginForm.ShowAutoLogin = false;
            loginForm.ExtraTitleText = ServerManagerFactory.Instance().getSelectedServerProperties().ServerName;
            // The normal cursor is shown while the dialog is open; after OK the wait cursor comes
            // back for the rest of the download.
            Cursor.Current = Cursors.Default;

            if (DialogResult.OK == loginForm.ShowDialog(ApplicationBase.Instance.MainForm)) {
                username = loginForm.UserName;
                password = loginForm.Password;
                Cursor.Current = Cursors.WaitCursor;
            }
            else {
                // Cancelling hands back null credentials; the caller then treats a null server
                // project as a cancelled login.
                username = null;
                password = null;
            }
        }

        public IModel GetModel(QuadriDcmPreviewToolOptions options, QuadriTaskDefinition task)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            IModel model = null;

            // Gives Guid.Empty when no loaded QuadriModel uses the cache file. FindItem then finds
            // nothing and CreateModel is tried.
            var modelId = FindModelGuid(options);

            // CreateModel gives null when the cache file does not exist, and GetModel then returns
            // null without linking the task.
            var item = FindItem(modelId) ?? CreateModel(options);
            if (item != null) {
                // The first task to ask keeps the model; later tasks leave the link as it is.
                if (task != null && item.Task == null) {
                    item.Task = task;
                    task.Deleted += TaskOnDeleted;
                }

                model = item.Model;

                m_Log.DebugFormat("Preview Model Retrieved [ModelId:'{0}']", model.ModelId);
            }

            return model;
        }

        public void RemoveModel(IModel model)
        {
            var item = FindItem(model);
            if (item != null) {
                RemoveItem(item);
            }
        }

        public void Dispose()
        {
            _dataManager.ModelRemoved -= DataManagerOnModelRemoved;
            // Iterates over a copy because RemoveItem removes entries from _items.
            foreach (var item in _items.ToArray()) {
                RemoveItem(item);
            }
        }

        private void DataManagerOnModelRemoved(object sender, ModelEventArgs modelEventArgs)
        {
            if (_updating)
                return;
            m_Log.DebugFormat("DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);

            var deathList = new List<ModelItem>();
            // Only items whose task belongs to the removed model match; items without a task give
            // null and never match. Matches are collected before any removal, so _items is not
            // changed during enumeration.
            foreach (var item in _items.Where(itm =>
                itm.Task?.Model == modelEventArgs.Model)) {
                RemoveTask(item);
                deathList.Add(item);
            }

            if (deathList.Count > 0) {
                // Control.Invoke runs the removals on the main form's UI thread and waits for them
                // to finish.
                ApplicationBase.Instance.MainForm.Invoke(new Action<List<ModelItem>>(ExecuteDeathList), deathList);
            }
            m_Log.DebugFormat("/DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
        }

        private void TaskOnDeleted(object sender, EventArgs eventArgs)
        {
            var modelTask = sender as QuadriTaskDefinition;
            if (modelTask != null) {
                var item = FindItem(modelTask);
                if (item != null) {
                    RemoveItem(item);
                }
                // The cache directory is deleted even when no tracked model belonged to the task.
                DeleteTempFiles(modelTask);
            }
        }

        private static void DeleteTempFiles(QuadriTaskDefinition task)
        {
            if (task == null)
                return;
            // The options are rebuilt from the task's stored settings to find its cache directory,
            // which is then deleted together with everything in it.
            var serializer = new QuadriDcmPreviewTaskSerializer();
            serializer.Initialize(task);
            var options = QuadriDcmPreviewToolOptions.CreateFromSerializer(serializer, task.Model);
            var directory = (string) options.CachePath;
            if (directory != null) {
                if (Directory.Exists(directory)) {
                    Directory.Delete(directory, true);
                    m_Log.InfoFormat("Quadri DCM Preview cache deleted. [{0}]", directory);
                }
            }
        }

        private ModelItem CreateModel(QuadriDcmPreviewToolOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            QuadriModel model = null;
            ModelItem item = null;

            var fileName = options.CacheFileName;

            // A file with the same name but QuadriModel.FileExtension is removed before loading,
            // so only the cache file itself is loaded.
            var olderFileModelVersion = Path.ChangeExtension(fileName, QuadriModel.FileExtension);
            if (File.Exists(olderFileModelVersion)) {
                File.Delete(olderFileModelVersion);
            }

            if (File.Exists(fileName)) {
                model = QuadriModel.CreateFromExistingGDD(fileName);
            }

            // If the cache file is missing, nothing is registered and null is returned.
            if (model != null) {
                _dataManager.Models.Add(model);
                item = new ModelItem(model);
                _items.Add(item);
                m_Log.DebugFormat("Preview model created [{0}]", model.ModelId);
            }

            return item;
        }

        private void RemoveItem(ModelItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // The finally block clears the flag even if a step throws.
            _updating = true;
            try {
                // The task is unhooked first. The model is disposed last, after the log line that
                // reads its ModelId.
                RemoveTask(item);
                _dataManager.Models.Remove(item.Model);
                _items.Remove(item);
                m_Log.DebugFormat("Preview model removed [{0}]", item.Model.ModelId);
                item.Model.Dispose();
            }
            finally {
                _updating = false;
            }
        }

        private void RemoveTask(ModelItem item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            var task = item.Task;
            if (task != null) {
                m_Log.DebugFormat("Preview Task removed [Id:{0} Model name:{1}]", task.TaskTypeID,
                    item.Model != null ? item.Model.Name : "null");
                task.Deleted -= TaskOnDeleted;
                item.Task = null;
            }
        }

        private Guid FindModelGuid(ToolOptions options)
        {
            var guid = Guid.Empty;

            // Any other options type gives Guid.Empty.
            if (!(options is QuadriDcmPreviewToolOptions previewOptions))
                return guid;

            var fileName = previewOptions.CacheFileName;

            // A loaded QuadriModel matches when its file name equals the cache file name, or the
            // same name with QuadriModel.FileExtension, ignoring case. The first match wins.
            var olderFileModelVersion = Path.ChangeExtension(fileName, QuadriModel.FileExtension);
            foreach (var model in _dataManager.Models) {
                if (model is QuadriModel quadriModel) {
                    if (string.Compare(olderFileModelVersion, quadriModel.Information.FileName, true) == 0 ||
                        string.Compare(fileName, quadriModel.Information.FileName, true) == 0) {
                        guid = quadriModel.ModelId;
                        break;
                    }
                }
            }

            return guid;
        }

        private ModelItem FindItem(Guid modelId)
        {
            return _items.Find(itm => itm.Model.ModelId == modelId);
        }

        private ModelItem FindItem(IModel model)
        {
            return _items.Find(itm => Equals(itm.Model, model));
        }

        private ModelItem FindItem(QuadriTaskDefinition task)
        {
            return _items.Find(itm => itm.Task == task);
        }

        /// <summary>
        /// Runs on the UI thread through Invoke. The items in the list already have their tasks
        /// unhooked.
        /// </summary>
        private void ExecuteDeathList(List<ModelItem> deathList)
        {
            m_Log.DebugFormat("Execute death list ({0} items)", deathList.Count);
            foreach (var deadItem in deathList) {
                RemoveItem(deadItem);
            }
            m_Log.DebugFormat("/Execute death list ({0} items)", deathList.Count);
        }

        /// <summary>
        /// The user logger is created on first use and kept in m_UserLog from then on.
        /// </summary>
        private static IUserLog UserLog =>
            m_UserLog ?? (m_UserLog =
                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType));

        private static IUserLog m_UserLog;

        private static readonly log4net.ILog m_Log =
            log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
