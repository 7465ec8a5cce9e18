/*
 * Opens, closes and saves binders and the models they hold, builds file dialogs that remember
 * recent folders and filters, and imports external files into a QuadriModel. The constructor
 * builds one FileHandlingArgs and a FileHandlingToolkit from the service manager; the dialog
 * helpers and import paths then read filters, recent folders, error log and mode through them.
 * Binder loading and saving run inside the application's progress manager, and OpenBinder goes
 * through CloseBinder before a new binder becomes the data manager's current model set. A static
 * flag shared by all instances keeps CloseBinder from nesting, and the static constructor
 * registers the handler QuadriModel calls when a model needs a type registry that isn't installed.
 * Import starts in an OpenFiles overload, which builds reader options and may show the adapter's
 * dialog, then hands off to OpenFilesWithProgress, which reads each file and records what it added
 * on a task in the target model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.Utils;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Novapoint.Tools;
using Cyvovo.Beldalio.Toolkits;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using TaskLock = Cyvovo.Beldalio.Core.TaskLock;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    /// <summary>
    /// Instance state is only the service manager, the file arguments, the toolkit and the
    /// dialog-cancel flag; the logger and the binder-closing guard are static, so every instance in
    /// the process shares them.
    /// </summary>
    public class FileHandlingPolicies
    {
        public const int ModelPathLimit = 160;

        /// <summary>
        /// Exception id reported when a QuadriModel file format is old and needs an upgrade.
        /// </summary>
        private const uint FileFormatOldAndNeedUpgradeId = 12019u;

        /// <summary>
        /// Progress flags used when opening and saving binders and models.
        /// </summary>
        private const ProgressFlags BinderProgressFlags = (ProgressFlags)21;

        /// <summary>
        /// Progress flags used when importing several files into a model.
        /// </summary>
        private const ProgressFlags ImportProgressFlags = (ProgressFlags)15;

        /// <summary>
        /// Progress flags used when reading files with a cancel option.
        /// </summary>
        private const ProgressFlags ReadProgressFlags = (ProgressFlags)31;

        /// <summary>
        /// Shared instance of a File Arguments class that is used to set up the FileHandlingPolicies.
        /// </summary>
        private readonly FileHandlingArgs m_FileArgs;

        /// <summary>
        /// Service Manager.
        /// </summary>
        protected IServiceManager ServiceManager { get; }

        /// <summary>
        /// Class-wide log4net logger, created in the static constructor from the declaring type so
        /// entries carry this class's name.
        /// </summary>
        private static readonly ILog m_Log;

        /// <summary>
        /// Written by ShowUI: cleared on every call and set only when the adapter's reader dialog
        /// returns false, so DialogCancelled lets a caller tell a user cancel apart from other
        /// reasons an OpenFiles call returned false.
        /// </summary>
        private bool m_DialogCancelled;

        /// <summary>
        /// Re-entry guard for CloseBinder. Because it is static, a second CloseBinder call on any
        /// instance while one is running returns false instead of closing the same binder twice.
        /// </summary>
        private static bool m_BinderBeingClosed = false;

        /// <summary>
        /// Static constructor of <see cref="FileHandlingPolicies"/> class.
        /// </summary>
        static FileHandlingPolicies()
        {
            m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // Registers the handler QuadriModel calls when it needs a type registry; being in the
            // static constructor, it is in place before the first instance of this class exists.
            QuadriModel.LocalTypeRegistryNeededCallback = HandleLocalTypeRegistryNeededCallback;
            // Default binder name is the localized resource plus " 1", e.g. a resource value
            // "Binder" gives "Binder 1".
            Binder.DefaultBinderName = Resources.DefaultBinderName + " 1";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileHandlingPolicies"/> class.
        /// </summary>
        /// <param name="serviceManager">Service Manager.</param>
        public FileHandlingPolicies(IServiceManager serviceManager)
        {
            // Throws before anything else is built, so the args and toolkit below never receive a
            // null service manager.
            ServiceManager = serviceManager
                             ?? throw new ArgumentNullException(nameof(serviceManager));
            // Args are built before the toolkit because the toolkit is constructed with them as
            // its IProcessArgs; swapping these two lines would hand the toolkit a null field.
            m_FileArgs = CreateFileHandlingArgs(serviceManager);
            FileToolkit = CreateFileHandlingToolkit(serviceManager, m_FileArgs);
        }

        /// <summary>
        /// Gets the file toolkit.
        /// </summary>
        public FileHandlingToolkit FileToolkit { get; }

        /// <summary>
        /// Exposes the args built in the constructor; EnsureBinder writes CurrentBinderFolder
        /// through this property, and the import and read-only open paths read ErrorLog and Mode
        /// from it.
        /// </summary>
        public FileHandlingArgs FileArgs => m_FileArgs;

        /// <summary>
        /// Builds a single-select open dialog for binders, QuadriModels or both. openType "binder"
        /// or "quadrimodel" (exact, case-sensitive match) picks one filter; any other value, null
        /// included, assigns both. Filter and folder are then restored from the workset history,
        /// which SaveRecentlyUsedWorksetInfo writes after a successful choice.
        /// </summary>
        public OpenFileDialog CreateAndConfigureOpenDialogForProjects(String openType)
        {
            OpenFileDialog dlg = FileToolkit.CreateNovapointOpenFileDialog();
            dlg.Multiselect = false;

            //preselect file type filter
            if (openType == "binder")
            {
                FileToolkit.AssignBinderFilter(dlg);
            }
            else if (openType == "quadrimodel")
            {
                FileToolkit.AssignQuadriModelFilter(dlg);
            }
            else
            {
                // Fallback for any other openType: both filters are assigned, binder filter first.
                FileToolkit.AssignBinderFilter(dlg);
                FileToolkit.AssignQuadriModelFilter(dlg);
            }

            //set filter and folder
            FileToolkit.SetRecentlyUsedWorksetFilter(dlg);
            FileToolkit.SetRecentlyUsedWorksetFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Binder-only variant: no QuadriModel filter and no recent-filter restore, only the recent
        /// binder folder, the same folder SaveBinder stores after a save-as.
        /// </summary>
        public OpenFileDialog CreateAndConfigureOpenDialogForBindersOnly()
        {
            OpenFileDialog dlg = FileToolkit.CreateNovapointOpenFileDialog();
            dlg.Multiselect = false;

            //preselect file type filter
            FileToolkit.AssignBinderFilter(dlg);

            //set filter and folder
            FileToolkit.SetRecentlyUsedBinderFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Open dialog for importing data files, multi-select by default. A null or empty filter
        /// offers all adapter filters; otherwise the caller's filter string is used as the whole
        /// filter. Recent filter and folder come from the general history, not the workset one.
        /// </summary>
        public OpenFileDialog CreateAndConfigureOpenDialogForFilesOnly(String filter = null,
            Boolean multiSelect = true)
        {
            OpenFileDialog dlg = FileToolkit.CreateNovapointOpenFileDialog(multiSelect);

            if (String.IsNullOrEmpty(filter))
            {
                // The second argument is fixed to true here, while the folder variant below
                // forwards its multiSelect value instead.
                FileToolkit.AssignAdapterFilters(dlg, true);
            }
            else
            {
                dlg.Filter = filter;
            }

            //set filter and folder
            FileToolkit.SetRecentlyUsedFilter(dlg);
            FileToolkit.SetRecentlyUsedFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Configures an OpenFileDialog so a folder can be picked: with the placeholder name and
        /// the name and existence checks off, the dialog accepts the current folder. Only the
        /// folder part of dlg.FileName is meaningful afterwards. Single-select by default; filter
        /// handling matches the files-only variant.
        /// </summary>
        public OpenFileDialog CreateAndConfigureOpenDialogForFolder(String filter = null,
            Boolean multiSelect = false)
        {
            OpenFileDialog dlg = FileToolkit.CreateNovapointOpenFileDialog(multiSelect);

            if (String.IsNullOrEmpty(filter))
            {
                FileToolkit.AssignAdapterFilters(dlg, multiSelect);
            }
            else
            {
                dlg.Filter = filter;
            }

            // The next three lines cheats the File->Open-dialog into only showing folders.
            dlg.FileName = "Folder Selection";
            dlg.ValidateNames = false;
            dlg.CheckFileExists = false;

            // The path must still exist, so the folder that comes back is a real directory even
            // though the placeholder file in it is not.
            dlg.CheckPathExists = true;

            FileToolkit.SetRecentlyUsedFilter(dlg);
            FileToolkit.SetRecentlyUsedFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Save dialog offering every adapter filter; SaveRecentlyUsedInfo(SaveFileDialog) stores
        /// the filter and folder the user ends up with.
        /// </summary>
        public SaveFileDialog CreateAndConfigureSaveDialogForFilesOnly()
        {
            //initialize SaveFileDialog and configure adapter filters

            SaveFileDialog dlg = FileToolkit.CreateNovapointSaveFileDialog();
            FileToolkit.AssignAdapterFilters(dlg);

            //set filter and folder

            FileToolkit.SetRecentlyUsedFilter(dlg);
            FileToolkit.SetRecentlyUsedFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Save dialog restricted to .npbinder files. useSaveAsTitle picks the "save as" title over
        /// the "new binder" one; SaveBinder passes true when the binder's file name is still
        /// undecided.
        /// </summary>
        public SaveFileDialog CreateAndConfigureSaveDialogForBinderOnly(bool useSaveAsTitle = false)
        {
            //initialize SaveFileDialog and configure adapter filters

            SaveFileDialog dlg = FileToolkit.CreateNovapointSaveFileDialog();
            dlg.Title = useSaveAsTitle ? Resources.DialogTitle_Save_Binder_As : Resources.DialogTitle_New_Binder;
            const string ext = ".npbinder";
            // Concatenation gives "Binder Files (*.npbinder)|*.npbinder": display text and pattern
            // joined by the pipe the dialog filter format requires.
            dlg.Filter = @"Binder Files (*" + ext + @")|*" + ext;
            // Substring(1) drops the leading dot, giving "npbinder", since DefaultExt takes the
            // extension without it.
            dlg.DefaultExt = ext.Substring(1);
            dlg.OverwritePrompt = true;

            //set folder

            FileToolkit.SetRecentlyUsedBinderFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Save dialog with one adapter filter chosen by the caller; the recent filter and folder
        /// are applied after that filter is set.
        /// </summary>
        public SaveFileDialog CreateAndConfigureSaveDialogForPredefinedFilter(String filter)
        {
            //initialize SaveFileDialog and configure adapter filters

            SaveFileDialog dlg = FileToolkit.CreateNovapointSaveFileDialog();
            FileToolkit.AssignPreselectedAdapterFilter(dlg, filter);

            //set filter and folder

            FileToolkit.SetRecentlyUsedFilter(dlg);
            FileToolkit.SetRecentlyUsedFolder(dlg);

            return dlg;
        }

        /// <summary>
        /// Stores the workset filter and folder from a dialog built by
        /// CreateAndConfigureOpenDialogForProjects, so the next such dialog starts there.
        /// </summary>
        public void SaveRecentlyUsedWorksetInfo(OpenFileDialog dlg)
        {
            FileToolkit.SaveLastUsedWorksetFilter(dlg);
            FileToolkit.SaveRecentlyUsedWorksetFolder(dlg);
        }

        /// <summary>
        /// Three overloads store general history for open, save and folder-browser dialogs; the
        /// folder browser has no filter, so only its folder is stored.
        /// </summary>
        public void SaveRecentlyUsedInfo(OpenFileDialog dlg)
        {
            FileToolkit.SaveLastUsedFilter(dlg);
            FileToolkit.SaveRecentlyUsedFolder(dlg);
        }

        public void SaveRecentlyUsedInfo(SaveFileDialog dlg)
        {
            FileToolkit.SaveLastUsedFilter(dlg);
            FileToolkit.SaveRecentlyUsedFolder(dlg);
        }

        public void SaveRecentlyUsedInfo(FolderBrowserDialog dlg)
        {
            FileToolkit.SaveRecentlyUsedFolder(dlg);
        }

        /// <summary>
        /// Is same file.
        /// </summary>
        /// <param name="path1">Path to file 1.</param>
        /// <param name="path2">Path to file 2.</param>
        /// <returns>Returns <c>true</c> if a same file.</returns>
        public static bool IsSameFile(String path1, String path2)
        {
            // Both paths are normalized by GetFullPath first, so relative paths and "." or ".."
            // segments resolve against the current directory; e.g. "C:\a\..\b.npbinder" and
            // "c:\B.npbinder" compare equal under the ordinal, case-insensitive comparison. A null
            // or malformed path makes GetFullPath throw, and that exception reaches the caller.
            String path1FullName = Path.GetFullPath(path1);
            String path2FullName = Path.GetFullPath(path2);

            // If same path, return quickly.
            if (String.Equals(path1FullName, path2FullName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is binder opened.
        /// </summary>
        /// <param name="binderFileName">Paht to Binder.</param>
        /// <returns>Returns <c>true</c> if Binder is opened.</returns>
        public bool IsBinderOpened(String binderFileName)
        {
            // False when no binder is current; otherwise the current binder's file name is
            // compared through IsSameFile, so a relative or differently cased path to the open
            // binder still counts as opened.
            Binder existing = Novapoint.CurrentBinder;
            return existing != null && IsSameFile(existing.Filename, binderFileName);
        }

        /// <summary>
        /// Opens binder file or an existing binder.
        /// </summary>
        /// <param name="binderFileName">The binder filename.</param>
        /// <returns></returns>
        public Binder OpenBinder(String binderFileName)
        {
            // Only null or empty names are rejected with an exception; a name that isn't a binder
            // file skips the whole load and the method returns null.
            if (String.IsNullOrEmpty(binderFileName))
            {
                throw new ArgumentNullException(nameof(binderFileName));
            }

            IDataManager dataManager = ApplicationBase.DataManager;
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // The user log is cleared up front, so messages from earlier operations don't mix with
            // those from this open.
            userLog.Clear();
            // Asking for the binder that is already current skips closing and reloading; the
            // current binder is returned and the user is told.
            if (IsBinderOpened(binderFileName))
            {
                userLog.Info(Resources.BinderIsAlreadyOpened);
                return Novapoint.CurrentBinder;
            }

            Binder binder = null;
            // Presentations are skipped unless the AlwaysOpenActivePresentations setting is on,
            // and holding Shift forces skipping. E.g. setting on and Shift up gives false, so
            // presentations stay; setting on and Shift down gives true, so they are cleared below.
            bool skipLoadWindows = !Settings.Default.AlwaysOpenActivePresentations;
            if (Control.ModifierKeys.HasFlag(Keys.Shift))
            {
                skipLoadWindows = Control.ModifierKeys.HasFlag(Keys.Shift);
            }

            // Order matters here: CloseBinder runs only for a real binder file, and a false result
            // from it (user cancel, task-lock conflict, a tool that won't cancel, or a close
            // already running) leaves the current binder in place and the method returns null.
            if (FileToolkit.IsBinderFile(binderFileName) && CloseBinder())
            {
                // The previous cursor is put back in the finally block on every path, including
                // the early return and the double-parent catch.
                Cursor cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Loading runs inside the progress delegate. Exceptions from OpenBinderFile
                    // are caught there, logged and reported to the user, and the delegate returns
                    // false; when StartProgress then yields false the method returns null with no
                    // binder made current, after the old one was already closed.
                    if (
                        !ApplicationBase.Instance.ProgressManager.StartProgress(
                            BinderProgressFlags,
                            progressItem =>
                            {
                                progressItem.SetMessage(Resources.FileHandlingPolicies_OpenBinder_Opening_binder);
                                try
                                {
                                    // isNew is false, so a missing file throws
                                    // FileNotFoundException, which ReportUserLogOpenBinderFailed
                                    // turns into the short "file not found" message.
                                    binder = OpenBinderFile(binderFileName, false, progressItem);
                                }
                                catch (Exception ex)
                                {
                                    m_Log.Error("Exception while trying to open binder file '" + binderFileName + "'",
                                        ex);
                                    ReportUserLogOpenBinderFailed(binderFileName, ex);
                                    return false;
                                }

                                return true;
                            }))
                    {
                        return null;
                    }

                    // Add a potential repair function here
                    foreach (QuadriModel qm in binder.Models.OfType<QuadriModel>())
                    {
                        // Each QuadriModel's task tree is checked for folders or definitions with
                        // several parents. The user is asked once per affected model, with only
                        // Yes or No on offer, and the binder opens whichever is chosen.
                        if (qm.TaskTree.HasTaskTypesWithMultipleParents(repair: true, removeFolders: true))
                        {
                            DialogResult reply = MessageBox.Show(
                                "The task tree contains task folders or task definitions with multiple parents.\nShall I try to repair them?",
                                "Invalid task definitions", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                            if (reply == DialogResult.Yes)
                            {
                                qm.TaskTree.RepairTaskTypesWithMultipleParents();
                            }
                        }
                    }

                    // The duplicate check runs on every QuadriModel after the repair prompts, so
                    // it sees any tree that was just repaired.
                    foreach (QuadriModel qm in binder.Models.OfType<QuadriModel>())
                    {
                        qm.TaskTree.CheckForDuplicates();
                    }
                    
                    // Recovered models are reported after the task-tree checks and before the
                    // binder becomes current.
                    ReportRecoveredModels(binder, userLog);

                    // Presentations are cleared before the binder is made current; the null check
                    // covers binders that carry no presentation list.
                    if (skipLoadWindows && binder.Presentations != null)
                    {
                        binder.Presentations.Clear();
                        m_Log.InfoFormat("Skipped automatic opening of presentations for Binder '{0}'", binderFileName);
                    }

                    // Making the binder the current model set is the last step, so an exception
                    // thrown by any check above leaves it unassigned.
                    dataManager.CurrentModelSet = binder;
                }
                catch (QuadriModel.ModelDoubleParentException modelDoubleParentException)
                {
                    // Double-parent failures are logged with both the model and binder file names,
                    // then reported to the user log as fatal; the method returns null, and the
                    // previously open binder has already been closed by this point.
                    m_Log.Error("Double parent detected in task model '" + modelDoubleParentException.ModelFileName +
                                "' after loading binder '" + binderFileName + "'", modelDoubleParentException);
                    MethodBase currentMethod = MethodBase.GetCurrentMethod();
                    IUserLog log = ApplicationBase.GetUserLogger(currentMethod?.DeclaringType);
                    log.Fatal("Unable to load binder due to corrupt task model '" +
                              modelDoubleParentException.ModelFileName + "'", modelDoubleParentException);
                    return null;
                }
                finally
                {
                    Cursor.Current = cur;
                }
            }

            return binder;
        }

        /// <summary>
        /// Reports any recovered Task Models after opening a Binder.
        /// </summary>
        private static void ReportRecoveredModels(Binder binder, IUserLog userLog)
        {
            // Only models flagged IsRecovered are reported; each gets a user-log entry and its own
            // modal message box owned by the main form, so several recovered models mean several
            // boxes in a row.
            foreach (QuadriModel qm in binder.Models.OfType<QuadriModel>().Where(qm => qm.IsRecovered))
            {
                userLog.InfoFormat(Resources.InfoMessageRecoveredQuadriModelOpened, qm.Name);
                VnMessageBox.Show(ApplicationBase.Instance.MainForm,
                    string.Format(Resources.MessageBoxRecoveredQuadriModelOpened, qm.Name),
                    Resources.MessageBoxQuadriModelRecoveredCaption);
            }
        }

        /// <summary>
        /// Reports user log for Open Binder failure.
        /// </summary>
        /// <param name="fileName">Binder file name</param>
        /// <param name="e">An exception</param>
        private static void ReportUserLogOpenBinderFailed(string fileName, Exception e)
        {
            // A null exception throws; every real failure ends in a Fatal entry in the user log.
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
            //file not found doesn't need stack trace
            if (e is FileNotFoundException)
            {
                // A missing file gets a dedicated one-line message with the file name and no
                // exception attached.
                userLog.FatalFormat(Resources.BinderActions_OpenBinder_FileNotFound, fileName);
                return;
            }

            // The message is built as headline, file name, blank line, then one cause line.
            // DirectoryNotFoundException turns the stack trace off; unauthorized access, XML
            // errors and all other types keep it. E.g. an XmlException gives headline, path, blank
            // line and the InvalidContent text, logged with the exception.
            bool showStackTrace = true;
            var sb = new StringBuilder();
            sb.AppendLine(Resources.OpenBinder_Failed);
            sb.AppendLine(fileName);
            sb.AppendLine();
            if (e is DirectoryNotFoundException)
            {
                sb.AppendLine(Resources.DirectoryNotFound);
                showStackTrace = false;
            }
            else if (e is UnauthorizedAccessException)
            {
                sb.AppendLine(Resources.UnauthorizedAccess);
            }
            else if (e is XmlException)
            {
                sb.AppendLine(Resources.InvalidContent);
            }
            else
            {
                // Any other exception type contributes its own Message as the cause line.
                sb.AppendLine(e.Message);
            }

            // The exception is attached to the entry only while showStackTrace is still true.
            if (showStackTrace)
            {
                userLog.Fatal(sb.ToString(), e);
                return;
            }

            userLog.Fatal(sb.ToString());
        }

        /// <summary>
        /// Creates a Binder for the path and loads it when the file exists. A missing file throws
        /// unless isNew is set, in which case the binder is returned constructed for that path but
        /// not loaded; EnsureBinder uses this to start a default binder. progressItem may be null.
        /// </summary>
        public Binder OpenBinderFile(String filename, bool isNew = false, IProgressItem progressItem = null)
        {
            Binder binder = new Binder(filename);
            if (File.Exists(filename))
            {
                LoadBinderFile(binder, progressItem);
                m_Log.Debug("Binder '" + binder.Name + "' loaded");
            }
            else if (!isNew)
            {
                throw new FileNotFoundException("Binder file don't exist", filename);
            }

            return binder;
        }

        /// <summary>
        /// Loads a Binder and all its models from a file using progress bar.
        /// </summary>
        private static void LoadBinderFile(Binder binder, IProgressItem progressItem)
        {
            // ticker stays null without a progress item, so Binder.Load gets no progress callback.
            // With one, only OpeningModel events update the message, naming each model as it
            // opens; other event types are ignored.
            BinderProgressReport ticker = null;
            if (progressItem != null)
            {
                ticker = args =>
                {
                    if (args.EventType == BinderProgressEventType.OpeningModel)
                    {
                        progressItem.SetMessage(string.Format(
                            Resources.FileHandlingPolicies_OpenBinder_Opening_Model, args.ModelName));
                    }
                };
            }

            // Loading errors and upgrade questions go through the same ModelUserFeedback callbacks
            // that tryOpenOrUpgradeModel uses for a single model.
            binder.Load(ModelUserFeedback.ShowModelLoadingError, ModelUserFeedback.ShowUpgradeModelQuestion, ticker,
                progressItem);

            // The binder enters the recent list only after Load returns; an exception from Load
            // skips this.
            RecentlyUsed.AddRecentlyUsedBinder(binder.Filename, binder.Name);
        }

        /// <summary>
        /// Returns true when there was nothing to close or the binder was disposed or rolled back,
        /// false when the close was refused or cancelled; OpenBinder only goes on to load on true.
        /// A new GUID tags this call's log lines so overlapping attempts can be told apart.
        /// </summary>
        public bool CloseBinder()
        {
            var uniqueId = Guid.NewGuid();
            Binder binder = Novapoint.CurrentBinder;
            bool cancelled = false;
            bool locksWereAquired = false;
            bool abortClose = false;
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            QuadriModel activeModel = null;

            // No current binder counts as a successful close.
            if (binder == null)
                return true;

            string binderName = binder.Name;

            // Re-entry while a close is running returns false. The flag is set inside the try and
            // cleared in finally, so an exception during the close doesn't leave it stuck.
            if (m_BinderBeingClosed)
            {
                m_Log.WarnFormat(
                    "Already closing the binder [{0}]. Return to prevent nesting close binder [{1}]",
                    binderName, uniqueId);
                return false;
            }

            try
            {
                m_BinderBeingClosed = true;
                // binderName switches from the display name to the full file name here, so every
                // later log line shows the path.
                binderName = binder.Filename;
                m_Log.DebugFormat("Enter CloseBinder {0} [{1}]", binderName, uniqueId);

                // Task locks on the active model are taken before any prompt. If any lock can't be
                // taken the close stops, listing the conflicting tasks in both the application log
                // and the user log.
                activeModel = Novapoint.EnsureCurrentBinder().ActiveModel;
                if (activeModel != null)
                {
                    TaskLock[] brokenLocks;
                    locksWereAquired = activeModel.TaskLocks.TryLock(out brokenLocks);

                    if (!locksWereAquired)
                    {
                        // Each broken lock is shown as its task definition when the active model's
                        // index has one, otherwise as its raw GUID, one per line inside the
                        // TrySetTaskLockText format.
                        string conflicts = string.Format(Resources.TrySetTaskLockText, Environment.NewLine,
                            string.Join(Environment.NewLine,
                                brokenLocks.Select(item =>
                                    activeModel.TaskTree.TaskIndex.FindTaskDefinition(item.Guid) ?? (object)item.Guid)));

                        m_Log.Error(conflicts);
                        userLog.Fatal(conflicts);
                        return false;
                    }

                    m_Log.InfoFormat("Close binder set task lock @ {0} [{1}]",DateTime.Now, uniqueId);
                }

                // Only a modified binder prompts. Yes saves, and cancels the close if SaveBinder
                // returns false; No sets abortClose so the binder is rolled back to its last saved
                // state instead of disposed; any other result, such as closing the dialog,
                // cancels.
                if (binder.Modified)
                {
                    // Modified files; ask user what to do.

                    var saveModifiedFilesDlg = new ConfirmSaveDialog();
                    saveModifiedFilesDlg.CurrentBinder = binder;
                    saveModifiedFilesDlg.Owner = ApplicationBase.Instance.MainForm;
                    switch (saveModifiedFilesDlg.ShowDialog())
                    {
                        case DialogResult.Yes:
                            // yes, save everything
                            if (!SaveBinder())
                            {
                                cancelled = true;
                            }

                            break;
                        case DialogResult.No:
                            // no, revert to last save state
                            abortClose = true;

                            break;
                        default:
                            // cancel, close operations isn't done, tell init process to abort
                            cancelled = true;

                            break;
                    }
                }

                // Returning here still runs the finally block, which releases task locks and
                // clears the re-entry flag.
                if (cancelled)
                {
                    m_Log.InfoFormat("User cancelled the close binder operation [{0}]", binderName);

                    return false;
                }

                // Deactivate any active tools
                while (Novapoint.Instance.ToolManager.ActiveTool != null)
                {
                    // Loops until no tool is active, asking the tool manager to cancel each one; a
                    // single refusal stops the close with the binder still current.
                    if (!Novapoint.Instance.ToolManager.CancelActiveTool())
                    {
                        m_Log.WarnFormat(
                            "Canceled an active tool. Abort the close binder operation!");
                        return false;
                    }
                }

                // Selection is cleared and the current model set set to null before disposal or
                // rollback, so from here on the binder is no longer current even if the next step
                // throws.
                SelectManager.Instance.ClearCurrentSelection();
                ApplicationBase.DataManager.CurrentModelSet = null;

                if (abortClose)
                {
                    m_Log.InfoFormat("Calling Binder.CloseAndRollback() [{0}]", binderName);
                    // Rollback gets LockedFileMessageBox as its callback, so a file that is in use
                    // is reported to the user by name.
                    binder.CloseAndRollback(LockedFileMessageBox);
                }
                else
                {
                    m_Log.InfoFormat("Disposing Binder [{0}]", binderName);
                    binder.Dispose();
                }
            }
            finally
            {
                // Locks are released only when TryLock succeeded; on the lock-conflict path
                // nothing was acquired.
                if (activeModel != null && locksWereAquired)
                {
                    activeModel.TaskLocks.Unlock();
                }

                m_BinderBeingClosed = false;
                m_Log.DebugFormat("Exit CloseBinder [{0}]", uniqueId);
            }

            return true;
        }

        /// <summary>
        /// Public and static so it can be handed to Binder.CloseAndRollback as a callback; shows
        /// the file-in-use text with the file name, OK only, owned by the main form.
        /// </summary>
        public static void LockedFileMessageBox(string filename)
        {
            VnMessageBox.Show(ApplicationBase.Instance.MainForm,
                string.Format(Resources.ErrorDialogText_FileInUse, filename),
                Resources.ErrorDialogTitle_FileInUse, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Saves the current binder, first asking for a location when its file name is undecided.
        /// Returns false when that dialog is cancelled or the save fails. Before saving, the active
        /// window is captured as a thumbnail next to the binder file; on success the binder is
        /// added to the recent list and the status bar shows the saved message.
        /// </summary>
        public bool SaveBinder()
        {
            Cursor cur = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                UiStatusbar statusbar = ApplicationBase.Instance.UI.StatusbarManager.Statusbar;

                Binder binder = Novapoint.EnsureCurrentBinder();
                string displayName = binder.Name;
                string saveAsFileName = null;

                if (binder.FileNameUndecided)
                {
                    // Create and configure the save dialog.
                    using (SaveFileDialog dlg = CreateAndConfigureSaveDialogForBinderOnly(true))
                    {
                        // A file name is suggested only when the binder holds exactly one model,
                        // e.g. a model named "Road" suggests "Road.npbinder"; with zero or several
                        // models the dialog starts without a name.
                        if (binder.Models.Count == 1)
                        {
                            // At least use Model1 as default for the save dialog.
                            IModel anyModel = binder.Models.First();
                            dlg.FileName = anyModel.Name + ".npbinder";
                        }

                        if (dlg.ShowDialog(ApplicationBase.Instance.MainForm) != DialogResult.OK)
                        {
                            return false;
                        }

                        // The binder folder is stored only after OK, and displayName becomes the
                        // chosen file's name without extension for the status messages.
                        FileToolkit.SaveRecentlyUsedBinderFolder(dlg);
                        saveAsFileName = dlg.FileName;
                        displayName = Path.GetFileNameWithoutExtension(saveAsFileName);
                    }
                }

                // statusbar may be null, so each status update is guarded; savingMsg is also
                // passed on as the progress message.
                string savingMsg = Resources.Progress_SavingBinder + " " + displayName + "...";
                if (statusbar != null)
                {
                    statusbar.Text = savingMsg;
                }

                m_Log.Info("Creating thumbnail...");
                // The thumbnail is made before saving and its result is only logged; a null
                // result, from no suitable window or a handled drawing error, doesn't stop the
                // save.
                string thumbnail = CreateBinderThumbnail(binder);
                m_Log.Info("Thumbnail '" + thumbnail + "' created.");

                // retrySave is true for this first attempt, which allows one retry after a lost
                // network name.
                bool binderSaved = SaveBinderHandleExceptions(binder, savingMsg, true, saveAsFileName);

                if (binderSaved)
                {
                    RecentlyUsed.AddRecentlyUsedBinder(binder.Filename, binder.Name);
                    if (statusbar != null)
                    {
                        statusbar.Text = string.Format(Resources.Progress_BinderSaved, binder.Name);
                    }
                }

                return binderSaved;
            }
            finally
            {
                Cursor.Current = cur;
            }
        }

        /// <summary>
        /// Prepares each QuadriModel for saving, then saves through the progress manager. Only
        /// WorkerThreadException is caught, and its inner exception picks the user message; other
        /// exception types reach SaveBinder's caller. retrySave allows one recursive retry when the
        /// network name disappeared.
        /// </summary>
        private static bool SaveBinderHandleExceptions(Binder binder, string statusMsg, bool retrySave,
            string saveAsFileName)
        {
            bool binderSavedSuccessfully = false;

            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            try
            {
                // Verify that no Task Tree is corrupt and otherwise prepare models for saving
                foreach (QuadriModel qm in binder.Models.OfType<QuadriModel>())
                {
                    // Cancel on the repair question stops the whole save before anything is
                    // written and returns false; Yes repairs and No keeps the tree as it is.
                    if (qm.TaskTree.HasTaskTypesWithMultipleParents(repair: true, removeFolders: true))
                    {
                        DialogResult reply = MessageBox.Show(
                            "The task tree contains task folders or task definitions with multiple parents.\nShall I try to repair them?",
                            "Invalid task definitions", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                        if (reply == DialogResult.Yes)
                        {
                            qm.TaskTree.RepairTaskTypesWithMultipleParents();
                        }
                        else if (reply == DialogResult.Cancel)
                        {
                            return false;
                        }
                    }

                    // Enable Sqlite format after user has accepted
                    string modelFilename = Path.ChangeExtension(qm.FileName, ".GDModel.sqlite");
                    // The SQLite prompt appears only for project-category models with the feature
                    // toggle on and no SQLite file beside the model, e.g. "Road.QuadriModel" looks
                    // for "Road.GDModel.sqlite". Answering No leaves SaveAsSqlite unchanged, so
                    // the question returns on the next save while that file is still absent.
                    if (!File.Exists(modelFilename) &&
                        ApplicationBase.Instance.Environment.FeatureToggles.StoreQuadriModelInSqlite &&
                        qm.Category == QuadriModelCategory.Project)
                    {
                        DialogResult result = MessageBox.Show(
                            string.Format(Resources.SaveAsSqlite, qm.Name), Resources.SaveAsSqliteCaption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            qm.SaveAsSqlite = true;
                        }
                    }
                }

                // Save or SaveAs runs inside the progress delegate; a null saveAsFileName keeps
                // the binder's current file name, and the delegate's bool becomes the method's
                // result.
                binderSavedSuccessfully = ApplicationBase.Instance.ProgressManager.StartProgress(
                    BinderProgressFlags, progressItem =>
                    {
                        progressItem.SetMessage(statusMsg);
                        if (saveAsFileName == null)
                        {
                            return binder.Save(ModelUserFeedback.ShowModelSavingError);
                        }
                        else
                        {
                            return binder.SaveAs(saveAsFileName, ModelUserFeedback.ShowModelSavingError);
                        }
                    });
            }
            catch (WorkerThreadException ex)
            {
                //Directory not found can have several reasons
                if (ex.InnerException is DirectoryNotFoundException)
                {
                    // Directory-not-found gets its own user message and returns at once.
                    m_Log.Fatal("Binder Save failed with DirectoryNotFoundException. " + binder.Filename, ex);

                    userLog.Fatal(string.Format(Resources.Saving_binder_failed_directory_not_found, binder.Filename), ex);
                    return false;
                }
                //IOExceptions have more possible causes, check these for "special handling"
                else if (ex.InnerException is IOException ioException)
                {
                    // HResult picks the case: both disk-full codes return with a disk-full
                    // message; a lost network name retries once; any other IO code is logged here
                    // and then reported by the generic message after the if chain.
                    switch (ioException.HResult)
                    {
                        // Full disk
                        case unchecked((int)0x80070070):  // ERROR_DISK_FULL
                        case unchecked((int)0x80070027):  // ERROR_HANDLE_DISK_FULL
                            m_Log.Fatal("Binder Save failed due to full disk. " + binder.Filename, ex);
                            userLog.Fatal(string.Format(Resources.Saving_binder_failed_disk_full, binder.Filename), ex);
                            return false;

                        // Lost network connection
                        case unchecked((int)0x80070040):  // ERROR_NETNAME_DELETED
                            if (retrySave)
                            {
                                m_Log.Warn(
                                    "The specified network name is no longer available. Retry Binder Save. " +
                                    binder.Filename + ".");
                                // A 100 ms pause before the single retry; the recursive call
                                // passes retrySave false, so a second network failure goes to the
                                // plain failure message and recursion stops after one level.
                                Thread.Sleep(100);
                                return SaveBinderHandleExceptions(binder, statusMsg, retrySave: false,
                                    saveAsFileName: saveAsFileName);
                            }
                            m_Log.Fatal("Exception when saving binder - NETNAME DELETED. " + binder.Filename, ex);
                            userLog.Fatal(string.Format(Resources.Saving_binder_failed, binder.Filename), ex);
                            return false;

                        default:
                            // Logs the message and the HResult in hex; break then falls through to
                            // the generic user message below.
                            m_Log.Fatal($"IOException when saving binder {binder.Filename} - {ioException.Message} [HResult:0x{ioException.HResult:X}]", ex);
                            break;
                    }
                }
                else // Log more generic cause for cancelled save;
                {
                    m_Log.Fatal("Exception when saving binder " + binder.Filename + " - " + ex.Message, ex);
                }

                // Reached from the default IO case and from non-IO inner exceptions: the generic
                // message followed by the exception's own message.
                userLog.Fatal(string.Format(Resources.Saving_binder_failed_generic, binder.Filename) + Environment.NewLine + ex.Message, ex);
                return false;
            }

            return binderSavedSuccessfully;
        }

        /// <summary>
        /// Open an existings or creates a default Binder.
        /// </summary>
        /// <param name="files">Reference to input file names.</param>
        /// <returns>Returns a Binder.</returns>
        public Binder EnsureBinder(Collection<String> files)
        {
            // A null list throws ArgumentNullException and an empty list ArgumentException; only
            // the first file is used.
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            if (files.Count == 0)
            {
                throw new ArgumentException("There must be at least 1 filename in the list of files.");
            }

            // Try to invoke [Open Binder] if no explicit [Open Project] call is available for this file.
            return EnsureBinder(files[0]);
        }

        /// <summary>
        /// Open an existings or creates a default Binder.
        /// </summary>
        /// <param name="binderFileName">Reference to input file names.</param>
        /// <returns>Returns a Binder.</returns>
        public Binder EnsureBinder(String binderFileName)
        {
            // Returns the current binder when there is one, whatever file is given. Otherwise a
            // binder name is derived from the file by CreateDefaultBinderName, that binder is
            // loaded if the file exists, and it becomes current. Either way CurrentBinderFolder is
            // set to the binder's directory.
            if (String.IsNullOrEmpty(binderFileName))
            {
                throw new ArgumentNullException(nameof(binderFileName));
            }

            Binder binder = Novapoint.CurrentBinder;
            if (binder == null)
            {
                var binderFilename = FileToolkit.CreateDefaultBinderName(binderFileName);
                try
                {
                    // isNew is true, so a binder file that doesn't exist yet yields a binder for
                    // that path instead of an error.
                    ApplicationBase.Instance.ProgressManager.StartProgress(
                        BinderProgressFlags,
                        progressItem =>
                        {
                            progressItem.SetMessage(Resources.FileHandlingPolicies_OpenBinder_Opening_binder);

                            binder = OpenBinderFile(binderFilename, true, progressItem);
                            return true;
                        });
                }
                catch (Exception ex)
                {
                    // The binder file name is stored in the exception's Data under "FileName" and
                    // the exception rethrown with its stack; GetBinderFileName reads it back for
                    // the user message.
                    ex.Data["FileName"] = binderFilename;
                    throw;
                }

                ApplicationBase.DataManager.CurrentModelSet = binder;
            }

            FileArgs.CurrentBinderFolder = Path.GetDirectoryName(binder.Filename);

            return binder;
        }

        public static string GetBinderThumbnailFilename(String binderFilename)
        {
            if (binderFilename == null)
            {
                throw new ArgumentNullException(nameof(binderFilename));
            }

            // Replaces only the last extension: "C:\p\Road.npbinder" becomes
            // "C:\p\Road.thumb.png".
            return Path.ChangeExtension(binderFilename, ".thumb.png");
        }

        /// <summary>
        /// Create Binder thumbnail. Binder representation using the visual type.
        /// </summary>
        /// <param name="binder">Binder.</param>
        /// <returns>Binder thumbnail.</returns>
        private static string CreateBinderThumbnail(Binder binder)
        {
            // Returns null when no window is active or the start page is the active one, so no
            // thumbnail is written then.
            if (binder == null)
            {
                throw new ArgumentNullException(nameof(binder));
            }

            UiWindowBase binderWindow = Novapoint.Instance.UI.WindowManager.FindActiveWindow();
            if (binderWindow == null || (binderWindow is StartPage))
            {
                return null;
            }

            string thumbnailFile = null;

            try
            {
                // A disposed window can't be drawn, so this returns null with a warning.
                if (binderWindow.IsDisposed)
                {
                    m_Log.Warn("Thumbnail creation for binder '" + binder.Filename +
                               "' failed because active window is disposed.");
                    return null;
                }

                m_Log.InfoFormat("Create binder thumbnail for active window '" + binderWindow.Name +
                                 "' and binder '" + binder.Filename + "'.");

                // The window is captured at full size and then scaled to a fixed 173 by 130
                // bitmap, so other aspect ratios are stretched; e.g. 1600 by 900 becomes 173 by
                // 130 rather than keeping 16:9.
                using (var bmpGdiPlus = new Bitmap(binderWindow.Width, binderWindow.Height))
                {
                    binderWindow.DrawToBitmapCustom(bmpGdiPlus,
                        new Rectangle(0, 0, binderWindow.Width, binderWindow.Height));

                    using (var thumb = new Bitmap(bmpGdiPlus, 173, 130))
                    {
                        thumbnailFile = GetBinderThumbnailFilename(binder.Filename);
                        if (thumbnailFile != null)
                        {
                            thumb.Save(thumbnailFile, ImageFormat.Png);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // ArgumentException, as from a zero-sized Bitmap, and ExternalException, as from a
                // GDI+ save failure, are logged and give null; any other exception is rethrown.
                if (e is ArgumentException || e is ExternalException)
                {
                    m_Log.Warn("Exception when creating/saving thumbnail '" + thumbnailFile +
                               "' for binder '" + binder.Filename + "'.", e);
                    return null;
                }

                throw;
            }

            return thumbnailFile;
        }

        /// <summary>
        /// This method will open a QuadriModel file and add it to the current binder.
        /// </summary>
        /// <returns>Returns QuadriModel for the given input.</returns>
        public QuadriModel OpenQuadriModelFileAndAddToBinder(String file)
        {
            // Adds the model in the file to the current binder, opening or creating a binder first
            // when none is current. Returns the model, or null when the binder couldn't be
            // ensured, the model failed during binder load, its ModelId is already present, or it
            // couldn't be opened.
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            // Open/create binder if these don't exist.
            Binder binder;
            try
            {
                // Clear load failed parents in before ensuring the new binder.
                // if the models failed during the open, they will be added to the new failed models in the EnsureCurrentBinder.
                ModelUserFeedback.ModelsFailedDuringLoading.Clear();
                // EnsureBinder may load a binder or just return the current one; any exception it
                // throws is reported as a failed binder open and the method returns null.
                binder = EnsureBinder(file);
            }
            catch (Exception ex)
            {
                // Exception occured before binder activated and possibly files loaded.
                // Report to user that Binder couldn't be opened.
                string binderFileName = GetBinderFileName(ex);
                ReportUserLogOpenBinderFailed(binderFileName, ex);
                m_Log.Error(
                    "Exception from EnsureBinder when trying to open QuadriModel '" + file +
                    "' and add to binder '" + binderFileName + "'", ex);
                return null;
            }

            // A problematic model fails during opening a binder only when the model has already been added to the binder.
            // In this case the later model add call will throw a filename not found exception.
            if (ModelUserFeedback.ModelsFailedDuringLoading.Contains(Path.GetFileName(file)))
            {
                // Entries in ModelsFailedDuringLoading are compared by bare file name, e.g.
                // "Road.QuadriModel" for "C:\p\Road.QuadriModel".
                m_Log.InfoFormat("Attempted to open QuadriModel '{0}' but it failed during binder load.", file);
                return null;
            }

            // Try to find model first
            QuadriModel qModel = binder.FindQuadriModel(Path.ChangeExtension(file, ".QuadriModel"));

            // The lookup key is the path with its extension changed to .QuadriModel, e.g.
            // "x.GDTasks" is looked up as "x.QuadriModel"; the file is opened only when no such
            // model is found.
            if (qModel == null)
            {
                // Open and add model
                qModel = OpenQuadriModel(file);

                if (qModel != null)
                {
                    // Duplicates are detected by ModelId rather than path, so a model whose id is
                    // already in the binder is refused with a user-log error and null.
                    if (!BinderModelsContains(binder, qModel))
                    {
                        binder.Models.Add(qModel);
                    }
                    else
                    {
                        var log = ApplicationBase.GetUserLogger(this.GetType());
                        log.Error(string.Format(Resources.ModelExistInBinder, qModel.Name));
                        return null;
                    }
                }
                else
                {
                    m_Log.InfoFormat(
                        "Unable to load QuadriModel '{0}'. Trying to add an unloaded proxy to the binder.", file);
                    // When opening gives nothing, an unloaded proxy for the file is added instead
                    // and qModel stays null.
                    binder.AddFailedUnloadedProxy(file);
                }
            }

            // The opened model becomes active only if none is active yet; after a failed open this
            // assigns null to an already null ActiveModel.
            if (binder.ActiveModel == null)
            {
                binder.ActiveModel = qModel;
            }

            return qModel;
        }

        private static string GetBinderFileName(Exception ex)
        {
            // "<unknown>" is used unless the exception passed through EnsureBinder's catch, the
            // only place in this class that sets Data["FileName"].
            string binderFileName = "<unknown>";
            if (ex.Data.Contains("FileName"))
            {
                binderFileName = (string)ex.Data["FileName"];
            }

            return binderFileName;
        }

        private static bool BinderModelsContains(ModelSet binder, IModel model)
        {
            // Membership is ModelId equality against every model in the binder; an empty binder
            // gives false.
            bool found = binder.Models.Any(binderModel => binderModel.ModelId.Equals(model.ModelId));

            return found;
        }

        /// <summary>
        /// Opens each file in order and keeps only those that return a model; a file that fails to
        /// load is left out, while a missing file throws FileNotFoundException from OpenQuadriModel
        /// and stops the loop.
        /// </summary>
        public Collection<ObjectModel> OpenQuadriModels(Collection<String> files)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            var openedModels = new Collection<ObjectModel>();

            if (files.Count == 0)
            {
                return openedModels;
            }

            foreach (string file in files)
            {
                ObjectModel qm = OpenQuadriModel(file);
                if (qm != null)
                    openedModels.Add(qm);
            }

            return openedModels;
        }

        /// <summary>
        /// Opens one model from disk inside the progress manager. Null throws and a path that
        /// doesn't exist throws FileNotFoundException; loading errors are shown to the user and
        /// give null.
        /// </summary>
        public QuadriModel OpenQuadriModel(String quadriModelFilename)
        {
            if (quadriModelFilename == null)
            {
                throw new ArgumentNullException(nameof(quadriModelFilename));
            }

            if (!File.Exists(quadriModelFilename))
            {
                throw new FileNotFoundException("The QuadriModel file '" + quadriModelFilename + "' doesn't exist");
            }

            FileInfo fi = new FileInfo(quadriModelFilename);
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // A path with the legacy workset extension is redirected to the .QuadriModel file
            // beside it when that exists, e.g. "C:\p\Road" with the legacy extension becomes
            // "C:\p\Road.QuadriModel"; otherwise the legacy path is kept and opened through the
            // GDD route.
            if (fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                // It could be a migrated legacy workset, switch to the new extension in that case.
                string alternativeFilename = Path.ChangeExtension(quadriModelFilename, ".QuadriModel");
                if (File.Exists(alternativeFilename))
                {
                    quadriModelFilename = alternativeFilename;
                    fi = new FileInfo(quadriModelFilename);
                }
            }

            QuadriModel qm = null;
            // The delegate always returns true; the result leaves through the captured qm, which
            // stays null when opening failed.
            ApplicationBase.Instance.ProgressManager.StartProgress(
                BinderProgressFlags, progressItem =>
                {
                    progressItem.SetMessage(Resources.FileHandlingPolicies_OpenBinder_Opening_binder);
                    qm = tryOpenOrUpgradeModel(quadriModelFilename, fi, StringComparison.OrdinalIgnoreCase, progressItem);
                    return true;
                });
            return qm;
        }

        /// <summary>
        /// Picks a factory by extension: ".GDTasks" (exact, case-sensitive) builds from tasks only,
        /// the legacy extension compared with ignoreCase goes through the GDD route, anything else
        /// opens directly. Recovered models get an info line. On an old-format error the user may
        /// agree to an upgrade, after which the file is upgraded in place and opened again by a
        /// recursive call.
        /// </summary>
        private static QuadriModel tryOpenOrUpgradeModel(String quadriModelFilename, FileInfo fi, StringComparison ignoreCase, IProgressItem progressItem)
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                QuadriModel qm = null;

                if (fi.Extension.Equals(".GDTasks"))
                {
                    qm = QuadriModel.CreateFromGDTasksOnly(quadriModelFilename);
                }
                else
                {
                    qm = fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION, ignoreCase)
                        ? QuadriModel.CreateFromExistingGDD(quadriModelFilename)
                        : QuadriModel.CreateFromExisting(quadriModelFilename);
                }

                if (qm.IsRecovered)
                {
                    var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    userLog.InfoFormat(Resources.InfoMessageRecoveredQuadriModelOpened, qm.Name);
                }

                return qm;
            }
            catch (Exception ex)
            {
                // The upgrade path applies only to a QuadriModelException with the old-format id.
                // Answering no returns null with no error shown; a failed upgrade or reopen shows
                // the loading error, as does every other exception.
                if (ex is QuadriModelException qmEx && qmEx.ExceptionId == FileFormatOldAndNeedUpgradeId)
                {
                    if (ModelUserFeedback.ShowUpgradeModelQuestion(Path.GetFileNameWithoutExtension(quadriModelFilename), quadriModelFilename, ex))
                    {
                        try
                        {
                            QuadriModel.Upgrade(quadriModelFilename, progressItem);
                            // Model info is read after the upgrade only to put the model's name in
                            // the progress message.
                            var info = QuadriModel.Info.CreateFromFile(quadriModelFilename, FileAccess.Read);
                            progressItem.SetMessage(string.Format(Resources.FileHandlingPolicies_OpenBinder_UpgradedAndOpening_Model, info.Name));
                            // The reopen uses the same FileInfo; if the upgraded file still
                            // reports the old format, the user is asked again.
                            return tryOpenOrUpgradeModel(quadriModelFilename, fi, ignoreCase, progressItem);
                        }
                        catch (Exception ex2)
                        {
                            ModelUserFeedback.ShowModelLoadingError(Path.GetFileNameWithoutExtension(quadriModelFilename), quadriModelFilename, ex2);
                        }
                    }
                }
                else
                {
                    ModelUserFeedback.ShowModelLoadingError(Path.GetFileNameWithoutExtension(quadriModelFilename), quadriModelFilename, ex);
                }
            }
            finally
            {
                // Each nested call restores the cursor it found, and the outermost call restores
                // the one seen before the first attempt.
                Cursor.Current = cur;
            }

            return null;
        }

        /// <summary>
        /// Read-only open without a progress bar or upgrade offer. Errors are routed by type: old
        /// format gets the need-upgrade message, other QuadriModelExceptions and pre-validation
        /// failures their own message, IOExceptions an access message, all through
        /// FileArgs.ErrorLog at Fatal; anything else shows the loading-error dialog. Each error
        /// path returns null.
        /// </summary>
        public QuadriModel OpenQuadriModelReadOnly(String quadriModelFilename)
        {
            if (quadriModelFilename == null)
            {
                throw new ArgumentNullException(nameof(quadriModelFilename));
            }

            if (!File.Exists(quadriModelFilename))
            {
                throw new FileNotFoundException("The QuadriModel file '" + quadriModelFilename + "' doesn't exist");
            }

            FileInfo fi = new FileInfo(quadriModelFilename);

            // Same legacy-extension redirect as OpenQuadriModel.
            if (fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                // It could be a migrated legacy workset, switch to the new extension in that case.
                string alternativeFilename = Path.ChangeExtension(quadriModelFilename, ".QuadriModel");
                if (File.Exists(alternativeFilename))
                {
                    quadriModelFilename = alternativeFilename;
                    fi = new FileInfo(quadriModelFilename);
                }
            }

            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var qm = fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION,
                    StringComparison.OrdinalIgnoreCase)
                    ? QuadriModel.CreateReadOnlyModelFromExistingGDD(quadriModelFilename)
                    : QuadriModel.CreateReadOnlyModelFromExisting(quadriModelFilename);

                return qm;
            }
            catch (Exception ex)
            {
                var qmEx = ex as QuadriModelException;
                if (qmEx != null)
                {
                    // Report detailed information to user
                    if (qmEx.ExceptionId == FileFormatOldAndNeedUpgradeId)
                    {
                        FileArgs.ErrorLog.FatalFormat(Resources.FileHandlingPolicies_UnableToOpenQM_NeedUpgrade,
                            quadriModelFilename);
                    }
                    else
                    {
                        FileArgs.ErrorLog.Fatal(ex.Message);
                    }
                }
                else if (ex is QuadriModel.ModelPreValidationExcetion)
                {
                    FileArgs.ErrorLog.Fatal(ex.Message);
                }
                else if (ex is IOException)
                {
                    FileArgs.ErrorLog.FatalFormat(Resources.UnableToAccessFile, quadriModelFilename);
                }
                else
                {
                    ModelUserFeedback.ShowModelLoadingError(
                        Path.GetFileNameWithoutExtension(quadriModelFilename),
                        quadriModelFilename, ex);
                }
            }
            finally
            {
                Cursor.Current = cur;
            }

            return null;
        }

        /// <summary>
        /// Like the read-only open but through the flags-reset factories. Only IOException is
        /// handled, logged at Error level with null returned; every other exception is rethrown
        /// after the cursor is restored.
        /// </summary>
        public QuadriModel OpenQuadriModelReadOnlyFlagsReset(String quadriModelFilename)
        {
            if (quadriModelFilename == null)
            {
                throw new ArgumentNullException(nameof(quadriModelFilename));
            }

            if (!File.Exists(quadriModelFilename))
            {
                throw new FileNotFoundException("The QuadriModel file '" + quadriModelFilename + "' doesn't exist");
            }

            FileInfo fi = new FileInfo(quadriModelFilename);

            if (fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                // It could be a migrated legacy workset, switch to the new extension in that case.
                string alternativeFilename = Path.ChangeExtension(quadriModelFilename, ".QuadriModel");
                if (File.Exists(alternativeFilename))
                {
                    quadriModelFilename = alternativeFilename;
                    fi = new FileInfo(quadriModelFilename);
                }
            }

            Cursor savCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                var qm = fi.Extension.Equals(FileFilterTracker.LEGACY_WORKSET_EXTENSION,
                    StringComparison.OrdinalIgnoreCase)
                    ? QuadriModel.CreateAsReadOnlyFlagsResetModelFromExistingGDD(quadriModelFilename)
                    : QuadriModel.CreateAsReadOnlyFlagsResetModelFromExisting(quadriModelFilename);

                return qm;
            }
            catch (Exception ex)
            {
                if (ex is IOException)
                {
                    FileArgs.ErrorLog.ErrorFormat(Resources.UnableToAccessFile, quadriModelFilename);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                Cursor.Current = savCursor;
            }

            return null;
        }

        public bool HasUniqueServerModelId(QuadriModel inputModel, QuadriModel destinationModel)
        {
            // True unless both models come from a server; then true only when their server
            // ModelGuids differ.
            if (!inputModel.IsFromServer() || !destinationModel.IsFromServer())
            {
                return true;
            }

            return inputModel.ServerSource.Properties.ModelGuid != destinationModel.ServerSource.Properties.ModelGuid;
        }

        public bool HasUniqueGuid(QuadriModel inputModel, QuadriModel destinationModel)
        {
            if (inputModel == null)
            {
                throw new ArgumentNullException(nameof(inputModel));
            }

            if (destinationModel == null)
            {
                throw new ArgumentNullException(nameof(destinationModel));
            }

            // Task GUIDs are checked first and feature GUIDs only when tasks are unique, so a task
            // clash skips the feature comparison.
            return HasTaskModelUniqueGuid(inputModel, destinationModel) &&
                   HasFeatureModelUniqueGuid(inputModel, destinationModel);
        }

        /// <summary>
        /// Only non-deleted task definitions of the input model whose GUID is found in the
        /// destination index count as clashes. With debug logging on, every clash is logged before
        /// false is returned; otherwise the first clash returns false at once.
        /// </summary>
        private static bool HasTaskModelUniqueGuid(QuadriModel inputModel, QuadriModel destinationModel)
        {
            bool unique = true;
            ITaskIndex inIndex = inputModel.TaskTree.TaskIndex;
            ITaskIndex destIndex = destinationModel.TaskTree.TaskIndex;

            foreach (QuadriTaskDefinition task in inIndex.All.OfType<QuadriTaskDefinition>().Where(
                t => !t.IsDeleted && destIndex.FindTaskDefinition(t.GUID) != null))
            {
                if (m_Log.IsDebugEnabled)
                {
                    m_Log.DebugFormat("Task with GUID={0} already in destination model", task.GUID);
                    unique = false;
                }
                else
                {
                    return false;
                }
            }

            return unique;
        }

        /// <summary>
        /// Walks the input model's task tree from the root, depth first, collecting definition
        /// GUIDs; the first GUID seen twice is reported and gives false.
        /// </summary>
        public bool HasUniqueGuidInInputTasks(QuadriModel inputModel)
        {
            HashSet<Guid> inputTaskGuids = new HashSet<Guid>();
            IEnumerable<ITaskType> subtasktypes = inputModel.TaskRoot.SubTaskTypes;
            return HasUniqueTaskGuid(subtasktypes, ref inputTaskGuids);
        }

        /// <summary>
        /// A definition's GUID goes into the shared set, and a folder's children are walked with
        /// that same set, so duplicates are found across folders. E.g. folder A holding task G and
        /// folder B holding another task G: the second G hits Contains, DuplicateTaskGuid is logged
        /// with its name and GUID, and false propagates up every level.
        /// </summary>
        private bool HasUniqueTaskGuid(IEnumerable<ITaskType> subtasktypes, ref HashSet<Guid> inputTaskGuids)
        {
            foreach (ITaskType task in subtasktypes)
            {
                if (task is QuadriTaskDefinition qdef)
                {
                    if (inputTaskGuids.Contains(qdef.GUID))
                    {
                        FileArgs.ErrorLog.ErrorFormat(Resources.DuplicateTaskGuid, qdef.Name, qdef.GUID);
                        return false;
                    }

                    inputTaskGuids.Add(qdef.GUID);
                }

                if (task is ITaskFolder folder)
                {
                    IEnumerable<ITaskType> subsubtasktypes = folder.SubTaskTypes;
                    if (!HasUniqueTaskGuid(subsubtasktypes, ref inputTaskGuids))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Both projects must be QuadriProjectBase, since the casts throw otherwise. GUID sets are
        /// built from each complete feature set and intersected in place, so afterwards destGuids
        /// holds only GUIDs present in both; an empty result means unique, otherwise each shared
        /// GUID is logged at debug and false returned.
        /// </summary>
        private bool HasFeatureModelUniqueGuid(QuadriModel inputModel, QuadriModel destinationModel)
        {
            QuadriFeatureSet inputFeatures = ((QuadriProjectBase)inputModel.Project).GetCompleteFeatureSet();
            QuadriFeatureSet destFeatures = ((QuadriProjectBase)destinationModel.Project).GetCompleteFeatureSet();

            HashSet<Guid> destGuids = GetAllGuids(destFeatures);
            HashSet<Guid> inputGuids = GetAllGuids(inputFeatures);

            destGuids.IntersectWith(inputGuids);
            // No guid in both sets -> return true
            if (destGuids.Count == 0)
            {
                return true;
            }

            foreach (Guid commonGuid in destGuids)
            {
                m_Log.DebugFormat("Feature with GUID={0} already in destination model", commonGuid);
            }

            return false;
        }

        /// <summary>
        /// Index-based walk over the feature set; repeated GUIDs collapse in the HashSet, so the
        /// set can be smaller than Count.
        /// </summary>
        private HashSet<Guid> GetAllGuids(QuadriFeatureSet features)
        {
            HashSet<Guid> allGuids = new HashSet<Guid>();
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem qfi = features.GetItem(i);
                allGuids.Add(qfi.Guid);
            }

            return allGuids;
        }

        /// <summary>
        /// Returns whether the needed type registry is available afterwards. Called off the UI
        /// thread, it re-enters itself on the main form's thread and returns that call's result. An
        /// installed registry gives true with no UI; otherwise the user confirms, picks a registry
        /// file, and it is installed with the request's owner and producer. Cancel at either step
        /// gives false.
        /// </summary>
        internal static bool HandleLocalTypeRegistryNeededCallback(RequiredTypeRegistryArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            var application = ApplicationBase.Instance;
            Form mainForm = application?.MainForm;

            if (mainForm != null && mainForm.InvokeRequired)
            {
                m_Log.DebugFormat("HandleLocalTypeRegistryNeedCallback: Invoking in main thread");
                bool invokeRes = false;
                // Invoke blocks until the nested call finishes, so invokeRes holds its result when
                // it is returned on the next line.
                mainForm.Invoke((MethodInvoker)(() => { invokeRes = HandleLocalTypeRegistryNeededCallback(args); }));
                return invokeRes;
            }

            if (QuadriProject.IsTypeRegistryInstalled(args.TypeRegistryId, args.Producer, args.Owner))
            {
                return true;
            }

            string typeRegistryId = args.TypeRegistryId.ToString();
            string msgText = string.Format(ConfigurationResources.FileHandlingPolicies_IsTypeRegistryInstalled_Text,
                typeRegistryId, args.ProjectName);
            DialogResult result = VnMessageBox.Show(
                msgText,
                ConfigurationResources.FileHandlingPolicies_IsTypeRegistryInstalled_Title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (result != DialogResult.OK)
            {
                return false;
            }

            OpenFileDialog dlg = GetTypeRegistryQuestionDialog(args);

            if (dlg.ShowDialog(ApplicationBase.Instance.MainForm) != DialogResult.OK)
            {
                return false;
            }

            // Owner and producer from the request are set on QuadriModel before the chosen file is
            // installed.
            QuadriModel.SetOwnerProducer(args.Owner, args.Producer);
            QuadriModel.InstallTypeRegistry(dlg.FileName, false, false);
            return true;
        }

        private static OpenFileDialog GetTypeRegistryQuestionDialog(RequiredTypeRegistryArgs args)
        {
            // A plain OpenFileDialog rather than the toolkit's, so no recent folder or filter
            // history applies; the title names the missing registry id.
            OpenFileDialog dlg = new OpenFileDialog
            {
                Title = string.Format(Resources.BinderActions_FindTypeRegistryTitle,
                    args.TypeRegistryId),
                Filter = Resources.TypeRegistry_FileFilter
            };

            return dlg;
        }

        /// <summary>
        /// Looks up a window definition by type name and opens a new window on the model under the
        /// generic files caption; the IModel overload below captions it with model.Name instead.
        /// </summary>
        public UiWindowBase OpenWindowForFilesModel(ObjectModel model, string windowType)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition def = windowManager.FindWindowDefinitionByType(windowType);
            return NovapointCreator.Instance.OpenNewWindow(def, model, Resources.FilesText);
        }

        /// <summary>
        /// Same as the model variant, but the window is opened on a selection query.
        /// </summary>
        public UiWindowBase OpenWindowForFilesSelection(IQuery selectionQuery, string windowType)
        {
            if (selectionQuery == null)
            {
                throw new ArgumentNullException(nameof(selectionQuery));
            }

            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition def = windowManager.FindWindowDefinitionByType(windowType);
            return NovapointCreator.Instance.OpenNewWindow(def, selectionQuery, Resources.FilesText);
        }

        public UiWindowBase OpenWindowForModel(IModel model, string windowType)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition def = windowManager.FindWindowDefinitionByType(windowType);
            return NovapointCreator.Instance.OpenNewWindow(def, model, model.Name);
        }

        public bool ApproveNewQuadriModelPath(String qmPath)
        {
            // Accepts a path for a new model only when nothing would clash. Rejected: null or
            // empty, invalid path characters, an existing file, or any file matching "<name>.GD*"
            // in its folder, e.g. "C:\p\Road.QuadriModel" is rejected when
            // "C:\p\Road.GDModel.sqlite" exists. A folder that doesn't exist yet, or a bare file
            // name whose directory part is empty, is accepted; a root path such as "C:\" gives
            // false.
            if (String.IsNullOrEmpty(qmPath))
                return false;
            if (qmPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                return false;
            if (File.Exists(qmPath))
                return false;
            String dirPath = Path.GetDirectoryName(qmPath);
            if (dirPath != null && !Directory.Exists(dirPath))
                return true;
            String filter = Path.GetFileNameWithoutExtension(qmPath) + ".GD*";
            if (dirPath != null)
            {
                String[] files = Directory.GetFiles(dirPath, filter);
                return files.Length == 0;
            }

            return false;
        }

        public bool AskSaveRemoveModel(IModel target)
        {
            bool cancel = false;

            // Returns true when the removal should be cancelled. An unmodified model returns false
            // with no prompt. The default button is Cancel; No discards, Yes saves and cancels
            // only if Save throws, after showing the saving error with the QuadriModel's file name
            // or an empty name for other model types.
            if (target.Modified)
            {
                switch (MessageBox.Show(
                            string.Format(Resources.AskSaveRemoveModel, target.Name),
                            Novapoint.Instance.Title,
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        try
                        {
                            target.Save();
                        }
                        catch (Exception ex)
                        {
                            string fileName;
                            if (target is QuadriModel quadriModel)
                            {
                                fileName = quadriModel.FileName;
                            }
                            else
                            {
                                fileName = string.Empty;
                            }

                            ModelUserFeedback.ShowModelSavingError(target.Name, fileName, ex);
                            cancel = true;
                        }

                        break;
                    case DialogResult.Cancel:
                        cancel = true;
                        break;
                }
            }

            return cancel;
        }

        public ImExFormatAdapterBase FindSelectedAdapter()
        {
            string filter = FileToolkit.FindSelectedFilter();
            // Null when the toolkit reports no selected open filter; otherwise the adapter
            // registered for that filter string.
            if (string.IsNullOrEmpty(filter))
            {
                return null;
            }

            ImExFormatAdapterBase adapter = FileToolkit.AdapterManager.FindAdapterWithFilter(filter);
            return adapter;
        }

        public ImExFormatAdapterBase FindSelectedSaveAdapter()
        {
            string filter = FileToolkit.FindSelectedSaveFilter();
            // Unlike the open variant, the save filter goes to the adapter manager without an
            // empty check.
            ImExFormatAdapterBase adapter = FileToolkit.AdapterManager.FindAdapterWithFilter(filter);
            return adapter;
        }

        public bool OpenFile(string file, string version, ImExFormatAdapterBase adapter, ObjectModel model,
            bool isMultiFromOrigin = false)
        {
            // Wraps the single file and version into lists and calls the dialog-showing import
            // overload with an empty adapter version.
            return OpenFiles(new Collection<string>() { file }, new List<string>() { version }, adapter, string.Empty,
                ref model, isMultiFromOrigin);
        }

        public bool OpenFiles(Collection<string> files, List<string> fileVersions, ImExFormatAdapterBase adapter,
            bool isMultiFromOrigin)
        {
            // Type registry comes from the adapter, or from the current binder's active model when
            // the adapter depends on the destination; 0 from either falls back to the default id.
            int typeReg = adapter.TypeRegistryID;
            if (adapter.HasTypeRegistryDependentOnDestinationModel)
            {
                typeReg = Novapoint.CurrentBinder.ActiveModel.GetTypeRegistryId();
            }

            if (typeReg == 0)
            {
                typeReg = QuadriProjectCreateArgs.DefaultTypeRegistryId;
            }

            // A fresh temporary model under the default files name is created, added to the
            // current binder unless its ModelId is already there, and then filled by the import
            // below.
            ObjectModel model = CreateModelForFiles(typeReg);

            // Add model.
            bool alreadyManuallyAdded = Novapoint.CurrentBinder.Models
                .Any(binderModel => binderModel.ModelId.Equals(model.ModelId));
            if (!alreadyManuallyAdded)
            {
                Novapoint.CurrentBinder.Models.Add(model);
            }

            return OpenFiles(files, fileVersions, adapter, string.Empty, ref model, isMultiFromOrigin);
        }

        /// <summary>
        /// Import overload that can reuse read options and skip the dialog. A null readOptions is
        /// built from the adapter and the file list and handed back through the ref, which needs at
        /// least one file; an existing one is reused, with only OptionsFileName and SelectedVersion
        /// overwritten. showUI false skips the dialog; files and fileVersions are passed on by ref.
        /// </summary>
        public bool OpenFiles(ref Collection<string> files, ref List<string> fileVersions, ImExFormatAdapterBase adapter,
            string version, string adapterOptions, ref ObjectModel model, ref ReadOptionsBase readOptions, bool showUI,
            bool isMultiFromOrigin)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            if (adapter == null)
            {
                throw new ArgumentNullException(nameof(adapter));
            }

            bool shown = true;

            // Reader options are always created for an empty version string; the caller's version
            // is applied later through SelectedVersion.
            string version2 = string.Empty;
            if (readOptions == null)
            {
                readOptions = (ReadOptionsBase)adapter.CreateReaderOptions(version2);

                string file = files.First();
                readOptions.FileInfo = new FileInfo(file);
                readOptions.Files = files.Select(fileName => new FileInfo(fileName)).ToList();
                readOptions.PhaseValueList = ReadPhaseValueList();
            }

            // Has Options file been set?
            readOptions.OptionsFileName = adapter.OptionsFileName;

            // Show import UI.
            if (showUI)
            {
                shown = ShowUI(adapter, ref readOptions);
            }
            if (!shown)
            {
                return false;
            }

            // The cast requires model to be a QuadriModel or null; model is then reassigned from
            // qm, so a model created by a QuadriModel-format import reaches the caller.
            QuadriModel qm = (QuadriModel)model;
            readOptions.SelectedVersion = version;

            // Start the import process using progress bar...
            shown = OpenFilesWithProgress(ref files, ref fileVersions, adapter, readOptions, ref qm, isMultiFromOrigin);
            model = qm;
            return shown;
        }

        public static List<String> ReadPhaseValueList()
        {
            // A new list on every call, holding the design and existing life-cycle phase labels in
            // that order, so callers may change it freely.
            List<string> phaseValues = new List<string>();
            if (phaseValues.Count == 0)
            {
                phaseValues.Add(Resources.LifeCycleDesign);
                phaseValues.Add(Resources.LifeCycleExist);
            }

            return phaseValues;
        }

        public bool DialogCancelled()
        {
            // True only when the latest ShowUI call ended because the adapter dialog was
            // cancelled; false when no dialog was shown.
            return m_DialogCancelled;
        }

        public bool OpenFiles(Collection<string> files, List<string> fileVersions, ImExFormatAdapterBase adapter,
            string version, ref ObjectModel model, bool isMultiFromOrigin)
        {
            if (files == null)
            {
                throw new ArgumentNullException(nameof(files));
            }

            if (adapter == null)
            {
                throw new ArgumentNullException(nameof(adapter));
            }

            string version2 = string.Empty;
            // Load native Novapoint vs other filetypese with "generic" option dialog
            ReadOptionsBase readOptions = (ReadOptionsBase)adapter.CreateReaderOptions(version2);

            // Fresh read options are built on every call and the dialog is offered through ShowUI;
            // files.First() throws on an empty list. files is a value parameter, but
            // OpenFilesWithProgress removes entries from this same collection object, so the
            // caller sees those removals.
            string file = files.First();
            readOptions.FileInfo = new FileInfo(file);
            readOptions.Files = files.Select(fileName => new FileInfo(fileName)).ToList();

            // Set any pre-configured file from policies
            readOptions.OptionsFileName = adapter.OptionsFileName;

            // Set any import phase setting pre-configured from policies
            readOptions.PhaseValueList = ReadPhaseValueList();

            // Show import UI before activating progress bar, which becomes modal
            bool shown = ShowUI(adapter, ref readOptions);
            if (!shown)
            {
                return false;
            }

            QuadriModel qm = (QuadriModel)model;
            readOptions.SelectedVersion = version;
            shown = OpenFilesWithProgress(ref files, ref fileVersions, adapter, readOptions, ref qm, isMultiFromOrigin);
            model = qm;

            return shown;
        }

        /// <summary>
        /// Core import loop. For each file it may create a task in the target model, reads the file
        /// with one reader, and records on that task the features and net elements the read added.
        /// Returns the value stored in cancelled; when that is true for a QuadriModel-format
        /// import, the reader's model is added to the binder and returned through quadriModel.
        /// Files that gave nothing are removed from files afterwards.
        /// </summary>
        public bool OpenFilesWithProgress(ref Collection<string> files, ref List<string> fileVersions,
            ImExFormatAdapterBase adapter, ImExFormatAdapterOptionsBase options, ref QuadriModel quadriModel,
            bool isMultiFromOrigin)
        {
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            var filesWithoutContent = new Cyvovo.Core.Collections.ObservableCollection<string>();
            bool hasInputModel = true;

            // Check if we are opening a new model, which we allow at this point
            if (adapter.SupportedFormatName != "QuadriModel")
            {
                // Other formats need a target model; a QuadriModel-format import may start from
                // null because the reader produces the model, and hasInputModel records which case
                // applies.
                if (quadriModel == null)
                {
                    throw new ArgumentNullException(nameof(quadriModel));
                }
            }
            else
            {
                hasInputModel = false;
            }

            bool cancelled = false;
            ImExFormatAdapterOptionsBase opt = options;
            ImExFormatReaderBase rdr = adapter.CreateReader();
            ImExNovapointFormatReaderBase novapointFormatReader = rdr as ImExNovapointFormatReaderBase;
            m_Log.DebugFormat("Using reader '{0}'", rdr.GetType());
            rdr.ErrorLogger = FileArgs.ErrorLog;
            rdr.Model = quadriModel;

            // Presently, only ReadFeatureSet is available in the ImEx-framework. To support reading of lock and text
            // formats which must be read with their owner model, information has been added to the Reader.Model property.
            ImExNovapointFormatAdapterOptionsBase novOptions = (ImExNovapointFormatAdapterOptionsBase)opt;
            // CoordinateUnit comes from the target's projected CRS; the batch update opened here
            // is ended in the finally block when hasInputModel is set.
            if (quadriModel != null)
            {
                novOptions.CoordinateUnit =
                    CrsImportSetting.GetUnitForProjected(quadriModel.Project.CRS);
                quadriModel.BeginBatchUpdate();
            }

            // make a local copy of the list of versions, passing it by referance interferes with the option dialog
            List<String> ioVersions = new List<String>(fileVersions);

            // inputFiles is the same collection as files; the loop iterates it while removals wait
            // for the finally block, so the collection isn't changed during the loop.
            Collection<String> inputFiles = files;

            try
            {
                cancelled = ApplicationBase.Instance.ProgressManager.StartProgress(
                    ImportProgressFlags, progressItem =>
                    {
                        novOptions.ProgressItem = progressItem;
                        // counter drives the progress share and advances only after a read that
                        // produced a model; nemeIdCounter advances for every file and indexes
                        // ioVersions, so version i belongs to file i. meIdCounter and
                        // totalTaskTree snapshot feature and task counts before each read.
                        int counter = 1;
                        int meIdCounter = 0;
                        int nemeIdCounter = 0;
                        int totalTaskTree = 0;
                        QuadriModel model = rdr.Model as QuadriModel;
                        ReadOptionsBase readOptions = novOptions as ReadOptionsBase;
                        QuadriFeatureSet features = null;
                        // Net-element ids present before the first read; after each read the newly
                        // seen ids are appended, so each file is credited only with ids it added.
                        // E.g. ids {1,2} before and {1,2,3,4} after file A credit A with 3 and 4;
                        // file B then starts from {1,2,3,4}.
                        List<int> existingInsertedNetElementIds = model?.Project?.GetCompleteNetElementSet().GetNetElementIds() ?? new List<int>();
                        // Loop over multiple files selected
                        foreach (string file in inputFiles)
                        {
                            if (model != null && model.Project != null)
                            {
                                meIdCounter = model.Project.GetFeatureCount();
                                totalTaskTree = model.TaskTree.TaskIndex.All.Count();
                            }

                            QuadriTaskDefinition compositeTask = null;
                            ImExNovapointFormatAdapterBase nAdapter = (adapter as ImExNovapointFormatAdapterBase);
                            // With a target model, several files or isMultiFromOrigin, and an
                            // adapter that collects task structure, a composite task per file is
                            // made and its name becomes the reader's base task folder; with a
                            // target model otherwise, a plain task per file; without one, no task.
                            // The single | evaluates both sides, giving the same result as ||.
                            if ((model != null && ((inputFiles.Count > 1) | isMultiFromOrigin)) &&
                                nAdapter.DoCollectTaskStructure())
                            {
                                compositeTask = ImportFileTaskAndFeatureToolkit.CreateEmptyCompositeTaskForFile(model, file);
                                novapointFormatReader.BaseTaskFolderName = compositeTask.Name;
                            }
                            else if (model != null)
                            {
                                compositeTask = ImportFileTaskAndFeatureToolkit.CreateEmptyTaskForFile(model, file);
                            }

                            // The subprocess share is cumulative: with 4 files the reads start at
                            // 25, 50, 75 and 100; with 3 files integer division gives 33, 66, 100.
                            // Since counter only advances after a successful read, a failed read
                            // leaves the next file on the same share.
                            progressItem.StartSubprocess((counter * 100) / inputFiles.Count);
                            progressItem.SetMessage(string.Format(Resources.ImportReading, file));
                            opt.FileInfo = new FileInfo(file);

                            // Read the file
                            features = rdr.Read(opt) as QuadriFeatureSet;
                            m_Log.Info("Finished reading '" + file + "'");

                            // No model on the reader after Read means the file couldn't be read;
                            // this is logged and the loop moves on without advancing counter.
                            if (rdr?.Model == null)
                            {
                                userLog.Error(string.Format(Resources.FailedToReadFile, file));
                            }
                            else
                            {
                                // model is taken from the reader again, so a model produced by the
                                // first read is the target for the next file.
                                model = rdr?.Model as QuadriModel;
                                // Check how many netelements the task had before and after the read.
                                int differenceNetElementsCount = 0;
                                List<int> differenceNetElementIds = new List<int>();
                                List<int> newlyInsertedNetElementIds = model?.Project?.GetCompleteNetElementSet().GetNetElementIds();
                                if(newlyInsertedNetElementIds != null)
                                {
                                    differenceNetElementIds = newlyInsertedNetElementIds.Except(existingInsertedNetElementIds).ToList();
                                    existingInsertedNetElementIds.AddRange(differenceNetElementIds);
                                    differenceNetElementsCount = differenceNetElementIds.Count;
                                }

                                // No features and no new net elements: if the task count is also
                                // unchanged the file counts as empty, is warned about and queued
                                // for removal from files. Cancellation is checked only on this
                                // branch, so a file that added content doesn't stop the loop.
                                if ((features == null || features.Count == 0) && differenceNetElementsCount == 0)
                                {
                                    // Some UI's don't expose user facing TR selection. If no object is added, assume that the TR was the cause.
                                    if (model?.TaskTree.TaskIndex.All.Count() == totalTaskTree)
                                    {
                                        userLog.Warn(string.Format(Resources.NoObjectsReadFromFile, file));

                                        filesWithoutContent.Add(file);
                                    }
                                    if (progressItem.CancellationPending)
                                    {
                                        userLog.Info(Resources.User_aborted_import);

                                        break;
                                    }
                                }
                                else
                                {
                                    // Freshly read features are marked clean unless any of them is
                                    // read-only; for QuadriModel-format imports this gets its own
                                    // batch update on the reader's model.
                                    if (features != null && features.Count > 0 && !features.ContainsAnyReadOnlyFeature())
                                    {
                                        if (!hasInputModel)
                                        {
                                            model?.BeginBatchUpdate();
                                        }

                                        features.SetDirty(false);

                                        if (!hasInputModel)
                                        {
                                            model?.EndBatchUpdate();
                                        }
                                    }

                                    // Do the optional task tree handling if we have an input model
                                    if (hasInputModel && model.Project != null)
                                    {

                                        // Version for this file by position, e.g. ioVersions
                                        // ["2","3"] gives "3" for the second file and empty for a
                                        // third. The feature query wraps this read's features; the
                                        // net element query is built only when the read added net
                                        // elements, otherwise null is passed.
                                        string selectedAdapterVersion = ioVersions?.Count > nemeIdCounter
                                            ? ioVersions[nemeIdCounter]
                                            : string.Empty;
                                        QuadriFeatureQuery qfq = null;
                                        QuadriNetElementQuery qneq = null;
                                        qfq = QuadriFeatureQuery.CreateInstanceQuery(features);
                                        if (differenceNetElementIds.Count > 0)
                                        {
                                            qneq = QuadriNetElementQuery.CreateInstanceQuery(model.ModelId, differenceNetElementIds);
                                        }

                                        ImportFileTaskAndFeatureToolkit.UpdateTaskForFile(compositeTask, file,
                                            selectedAdapterVersion,
                                            adapter.SupportedFormatName, readOptions, adapter.Filter, qfq, qneq);

                                        // Features added by this file are the count now minus the
                                        // count before the read, e.g. 120 before and 150 after
                                        // reports 30; the singular text is used only for exactly
                                        // 1.
                                        int featureCount = model.Project.GetFeatureCount();
                                        int finalFeatureCount = featureCount - meIdCounter;
                                        m_Log.InfoFormat("Created {0} features", finalFeatureCount);
                                        userLog.InfoFormat(finalFeatureCount == 1
                                            ? Resources.EndReadingFileSingular
                                            : Resources.EndReadingFile, finalFeatureCount, file);
                                    }
                                }

                                progressItem.EndSubprocess();
                                counter++;
                            }

                            nemeIdCounter++;

                            // Enable some NE (sets?) to be "remembered" by the reader
                            ImExNovapointFormatReaderBase cNovReader = rdr as ImExNovapointFormatReaderBase;
                            // Reader hook called with this file's features and the options for
                            // every file, including ones whose read failed.
                            cNovReader?.PostCreateLocalIdentifier(file, features, options);
                        }

                        // Keeps the last feature set reachable until the loop has finished.
                        GC.KeepAlive(features);

                        // Fatal validation errors in a non-empty result are only logged; the
                        // import still counts as successful.
                        if (model != null && !model.IsEmpty() && ValidationHelper.HasFatalValidationErrors(model))
                        {
                            userLog.Error("There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                            m_Log.Error("There are objects with fatal errors in the input model, please make a selection of objects without fatal errors, or open the input model and fix it!");
                        }

                        // True only when a model exists and holds something; this is the value
                        // stored in cancelled.
                        return model != null && !model.IsEmpty();
                    });
            }
            finally
            {
                // Remove references to files without content.
                if (filesWithoutContent.Any())
                {
                    // Files that produced nothing are removed from the caller's collection, so the
                    // caller is left with files that had content.
                    foreach (string fileWithoutContent in filesWithoutContent)
                    {
                        if (files.Contains(fileWithoutContent))
                        {
                            files.Remove(fileWithoutContent);
                        }
                    }
                }

                // Group features that are not connected to any task.
                if (rdr.Model != null && (adapter as ImExNovapointFormatAdapterBase)?.DoGroupUnconnectedFeatures() == true)
                {
                    // Only adapters derived from ImExNovapointFormatAdapterBase that ask for it
                    // group unconnected features; silent mode groups without asking, otherwise the
                    // user is also asked about deleting them.
                    if (options.InSilentMode)
                    {
                        Cyvovo.Novapoint.QuadriModelActions.MakeGroupTaskOfNonResultObjectsSilent(rdr.Model);
                    }
                    else
                    {
                        Cyvovo.Novapoint.QuadriModelActions.MakeGroupTaskOfNonResultObjectsAndAskUserToDelete(rdr.Model);
                    }
                }

                // With an input model the batch update is ended. For QuadriModel-format imports a
                // true result instead adds the reader's model to the current binder, unless its
                // ModelId is already there, and returns it through quadriModel.
                if (hasInputModel)
                {
                    quadriModel.EndBatchUpdate();
                }
                else
                {
                    if (cancelled)
                    {
                        QuadriModel qm = (QuadriModel)rdr.Model;
                        bool alreadyManuallyAdded = Novapoint.CurrentBinder.Models
                            .Any(binderModel => binderModel.ModelId.Equals(qm.ModelId));
                        if (!alreadyManuallyAdded)
                        {
                            Novapoint.CurrentBinder.Models.Add(qm);
                        }
                        else
                        {
                            userLog.ErrorFormat(Resources.ModelExistInBinder, qm.Name);
                        }

                        // Return the newly opened model
                        quadriModel = qm;
                    }
                }

                // The reader is disposed last, after grouping has used its model.
                rdr.Dispose();
            }

            return cancelled;
        }

        public bool OpenFileWithProgress(string file, ImExFormatAdapterBase adapter,
            ImExFormatAdapterOptionsBase options, ref QuadriModel quadriModel)
        {
            // Single-file import into the given model or one the reader creates. It stops with a
            // message when nothing was read, on cancel, or on fatal validation errors unless
            // AllowImportWithValidationError is set. Unconnected features are then grouped
            // silently, and a true result hands the reader's model back through quadriModel.
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            ImExFormatReaderBase rdr = adapter.CreateReader();
            m_Log.DebugFormat("Using reader '{0}'", rdr.GetType());
            rdr.ErrorLogger = FileArgs.ErrorLog;
            rdr.Model = quadriModel;

            // Presently, only ReadFeatureSet is available in the ImEx-framework. To support reading of lock and text
            // formats which must be read with their owner model, information has been added to the Reader.Model property.
            ImExNovapointFormatAdapterOptionsBase novOptions = (ImExNovapointFormatAdapterOptionsBase)options;
            if (quadriModel != null)
            {
                novOptions.CoordinateUnit =
                    CrsImportSetting.GetUnitForProjected(quadriModel.Project.CRS);
            }

            // Create or update QuadriModel and then Tasks...
            bool cancel = ApplicationBase.Instance.ProgressManager.StartProgress(
                ReadProgressFlags, progressItem =>
                {
                    options.ProgressItem = progressItem;
                    progressItem.SetMessage(string.Format(Resources.ImportReading, file));
                    options.FileInfo = new FileInfo(file);

                    // Read the file
                    QuadriFeatureSet features = rdr.Read(options) as QuadriFeatureSet;

                    m_Log.Info("Finished reading '" + file + "'");

                    QuadriModel model = rdr.Model as QuadriModel;
                    if (features == null || model == null)
                    {
                        userLog.ErrorFormat(Resources.FailedToReadFile, file);
                        return false;
                    }

                    //Check if GUI read aborted using progressItem to "class bridge" status...
                    if (progressItem.CancellationPending)
                    {
                        userLog.Info(Resources.User_aborted_import);
                        return false;
                    }

                    // On fatal errors the reader's model is disposed and cleared, so the grouping
                    // step and the ref result below see null.
                    if (ValidationHelper.HasFatalValidationErrors(model) && !Novapoint.AllowImportWithValidationError)
                    {
                        userLog.Error(" There are objects with fatal errors in the input model,please open your model and fix it!");
                        m_Log.Error("There are object with fatal errors in the input model,please open your model and fix it!");
                        rdr.Model.Dispose();
                        rdr.Model = null;
                        rdr.Dispose();
                        return false;
                    }

                    //Feedback to user, before continueing
                    int features2 = model.Project.GetFeatureCount();
                    m_Log.InfoFormat("Created {0} features", features2);
                    if (features2 == 1)
                    {
                        userLog.InfoFormat(Resources.EndReadingFileSingular, features2, file);
                    }
                    else
                    {
                        userLog.InfoFormat(Resources.EndReadingFile, features2, file);
                    }

                    // Keeps the feature set and the reader's model reachable until the delegate
                    // returns.
                    GC.KeepAlive(features);
                    GC.KeepAlive(rdr.Model);
                    return true; // from ProgressManager
                });

            // Group features that are not connected to any task.
            if (rdr.Model != null)
            {
                Cyvovo.Novapoint.QuadriModelActions.MakeGroupTaskOfNonResultObjectsSilent(rdr.Model);
            }

            // Finally...
            if (cancel)
            {
                quadriModel = rdr.Model as QuadriModel;
            }

            return cancel;
        }

        public bool OpenFilesGenericWithProgress(ref Collection<string> files, ImExFormatAdapterBase adapter,
            ImExFormatAdapterOptionsBase options, ref QuadriModel quadriModel)
        {
            //No update of task tree, Always creating "empty" tasks
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Reads several files with one reader and no task handling. Any unreadable file or a
            // cancel stops the loop and returns false. Progress shares are cumulative as in
            // OpenFilesWithProgress, and a true result hands the reader's model back through
            // quadriModel.
            ImExFormatReaderBase rdr = adapter.CreateReader();
            m_Log.DebugFormat("Using reader '{0}'", rdr.GetType());
            rdr.ErrorLogger = FileArgs.ErrorLog;
            rdr.Model = quadriModel;

            // Presently, only ReadFeatureSet is available in the ImEx-framework. To support reading of lock and text
            // formats which must be read with their owner model, information has been added to the Reader.Model property.
            ImExNovapointFormatAdapterOptionsBase novOptions = (ImExNovapointFormatAdapterOptionsBase)options;
            Collection<String> inputFiles = files;
            if (quadriModel != null)
            {
                novOptions.CoordinateUnit =
                    CrsImportSetting.GetUnitForProjected(quadriModel.Project.CRS);
                quadriModel.BeginBatchUpdate();
            }

            bool cancel = ApplicationBase.Instance.ProgressManager.StartProgress(
                ReadProgressFlags, progressItem =>
                {
                    options.ProgressItem = progressItem;

                    int counter = 1;
                    foreach (string file in inputFiles)
                    {
                        progressItem.StartSubprocess(counter * 100 / inputFiles.Count);
                        progressItem.SetMessage(string.Format(Resources.ImportReading, file));
                        options.FileInfo = new FileInfo(file);

                        // Read the file
                        QuadriFeatureSet features = rdr.Read(options) as QuadriFeatureSet;

                        m_Log.Info("Finished reading '" + file + "'");

                        QuadriModel model = rdr.Model as QuadriModel;
                        if (features == null || model == null)
                        {
                            userLog.Error(string.Format(Resources.FailedToReadFile, file));
                            return false;
                        }

                        if (progressItem.CancellationPending)
                        {
                            userLog.Info(Resources.User_aborted_import);
                            return false;
                        }

                        continue;
                    }

                    return true; // from ProgressManager
                });

            // Finally...
            if (cancel)
            {
                quadriModel = rdr.Model as QuadriModel;
            }

            return cancel;
        }

        private bool ShowUI(ImExFormatAdapterBase adapter, ref ReadOptionsBase options)
        {
            m_DialogCancelled = false;
            // The dialog is shown only in manual mode and only for adapters with a reader UI;
            // otherwise the options pass through unchanged and true is returned.
            if (FileArgs.Mode == FileHandlingMode.Manual && adapter.HasReaderUserInterface())
            {
                options.DisplayName = adapter.DisplayName;

                options.ReImportOption.DoShowMergeAttributesPolicyInSettingsDialog = adapter.FeatureComparison;
                ReImportOptions reImportOptions = options.ReImportOption;
                // The insert-into-folder option is offered only for Quadri imports, which needs
                // the adapter to be an ImExNovapointFormatAdapterBase.
                reImportOptions.DoShowInsertIntoFolderOption = (adapter as ImExNovapointFormatAdapterBase)?.IsQuadriImport() == true;
                if (!adapter.ShowReaderUserInterface(options))
                {
                    m_DialogCancelled = true;

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// These overloads default the model name to the files resource and lead into the private
        /// builder, which copies CRS settings from the active model where it can.
        /// </summary>
        public QuadriModel CreateModelForFiles(int typeRegistryID, ICrsData crsData = null)
        {
            return CreateModelForFiles(GetDefaultFilesDbName(), typeRegistryID, crsData);
        }

        public QuadriModel CreateModelForFiles(QuadriProjectCreateArgs projArgs, ICrsData crsData = null)
        {
            return CreateModelForFiles(GetDefaultFilesDbName(), projArgs, crsData);
        }

        public QuadriModel CreateModelForFiles(int typeRegistryId, string owner, string producer,
            ICrsData crsData = null)
        {
            QuadriProjectCreateArgs projArgs = new QuadriProjectCreateArgs
            {
                TypeRegistryId = typeRegistryId, Owner = owner, Producer = producer
            };

            return CreateModelForFiles(GetDefaultFilesDbName(), projArgs, crsData);
        }

        /// <summary>
        /// Public static form taking an explicit model name; create args carry only the type
        /// registry id before the CRS is filled in.
        /// </summary>
        public static QuadriModel CreateModelForFiles(String modelName, int typeRegistryID, ICrsData crsData = null)
        {
            QuadriProjectCreateArgs projArgs = new QuadriProjectCreateArgs { TypeRegistryId = typeRegistryID };

            return CreateModelForFiles(modelName, projArgs, crsData);
        }

        private static QuadriModel CreateModelForFiles(String modelName, QuadriProjectCreateArgs projArgs, ICrsData crsData = null)
        {
            // Use current model (CRS) as copy data if any exist
            QuadriModel currentModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            // A given crsData is used as is, gets the active model's library when it has none, and
            // the unit system is derived from it. Without crsData a new CRS copies projected id,
            // vertical id, library and unit system from the active QuadriModel, or stays default
            // when there is none. projArgs is modified in place.
            if (crsData != null)
            {
                projArgs.CRS = crsData;

                // Assign at least a library for crsData when cloned from parent is a read-only CRS.
                if (currentModel != null && string.IsNullOrEmpty(projArgs.CRS.Library))
                {
                    projArgs.CRS.Library = currentModel.Project.CRS.Library;
                }

                // Verify that Import unit and UnitSystem match
                projArgs.ModelUnitSystem = CrsImportSetting.GetUnitSystemValueFromCrs(projArgs.CRS);
            }
            else
            {
                projArgs.CRS = new CrsData();
                if (currentModel != null)
                {
                    projArgs.CRS.ProjectedCrsId = currentModel.Project.CRS.ProjectedCrsId;
                    projArgs.CRS.VerticalCrsId = currentModel.Project.CRS.VerticalCrsId;
                    projArgs.CRS.Library = currentModel.Project.CRS.Library;
                    projArgs.ModelUnitSystem = currentModel.UnitSystem;
                }
            }

            // The model is created as a temporary model with the completed create args.
            QuadriModel qm = QuadriModel.CreateTemporary(modelName, projArgs);
            return qm;
        }

        // Check that is a drive level path is given
        public static bool CheckPathDriveExists(String path)
        {
            // True only for rooted paths that start with a logical drive name, compared
            // case-insensitively: e.g. "d:\data" matches drive "D:\", while a relative path or a
            // UNC path such as "\\srv\share" gives false.
            if (String.IsNullOrEmpty(path))
            {
                return false;
            }

            bool pathExists = false;
            String[] logicalDrives = Directory.GetLogicalDrives();
            if (Path.IsPathRooted(path))
            {
                pathExists = logicalDrives.Any(drive =>
                    path.StartsWith(drive, true, Application.CurrentCulture));
            }

            return pathExists;
        }

        // Check if drive has to few available bytes to expect that a Save operation will be successful.
        public static bool WarnUserIfDriveFreeSpaceTooLow(String path)
        {
            // Passes the path on to the toolkit's one-argument overload; the overload below also
            // passes a caller-chosen threshold.
            return FileHandlingToolkit.WarnUserIfDriveFreeSpaceTooLow(path);
        }
        
        public static bool WarnUserIfDriveFreeSpaceTooLow(String path, long availableSpaceThreshold)
        {
            return FileHandlingToolkit.WarnUserIfDriveFreeSpaceTooLow(path, availableSpaceThreshold);

        }

        private static FileHandlingArgs CreateFileHandlingArgs(IServiceSupplier serviceManager)
        {
            // ApplicationOptions is null when the service manager has no
            // ApplicationOptionsManager, since "as" yields null rather than throwing. ErrorLog is
            // this class's user logger, which the import and read-only paths write to.
            FileHandlingArgs fileArgs = new FileHandlingArgs
            {
                ApplicationOptions =
                    serviceManager.GetService(typeof(ApplicationOptionsManager)) as ApplicationOptionsManager,
                ErrorLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType),
                DataManager = ApplicationBase.DataManager
            };

            return fileArgs;
        }

        private static FileHandlingToolkit CreateFileHandlingToolkit(IServiceSupplier serviceManager, IProcessArgs args)
        {
            // A missing adapter manager service reaches the toolkit as null for the same reason.
            ImExAdapterManager adapterManager =
                serviceManager.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager;
            return new FileHandlingToolkit(adapterManager, args);
        }

        private static string GetDefaultFilesDbName()
        {
            // Name given to every model created for imported files through the name-less
            // CreateModelForFiles overloads.
            return Resources.FileHandlingPolicies_GetDefaultFilesDbName_Files;
        }

        #region Available in Settings.Settings.settings

        public static string QuadriDBOwner
        {
            get
            {
                // Only a missing key, read as null, falls back to the default owner; an empty
                // value in the config is returned as empty.
                String owner = ConfigurationManager.AppSettings["QuadriDBOwner"];
                if (owner == null)
                {
                    owner = QuadriProjectCreateArgs.DefaultOwner;
                }

                return owner;
            }
        }

        public static string QuadriDBProducer
        {
            get
            {
                // Same rule as the owner: only a missing key falls back to the default producer.
                String producer = ConfigurationManager.AppSettings["QuadriDBProducer"];
                if (producer == null)
                {
                    producer = QuadriProjectCreateArgs.DefaultProducer;
                }

                return producer;
            }
        }

        public static int QuadriDBCurrentVersion
        {
            get
            {
                // Returns -1 when the key is missing, empty or not an integer; e.g. "7" gives 7
                // and "v7" gives -1.
                String versString = ConfigurationManager.AppSettings["QuadriDBCurrentVersion"];
                if (!String.IsNullOrEmpty(versString))
                {
                    int dbVersion;
                    if (Int32.TryParse(versString, out dbVersion))
                    {
                        return dbVersion;
                    }
                }

                return -1;
            }
        }

        #endregion
    }
}
