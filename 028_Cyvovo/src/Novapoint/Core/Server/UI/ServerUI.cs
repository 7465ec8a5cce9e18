/*
 * Gives the desktop user interface its server-side workset actions: logging in to the server,
 * checking the feature catalogue, showing who holds each task lock, receiving updates, deleting,
 * disconnecting, downloading and creating worksets, plus helpers for polygons, lock conflicts and
 * windows. Most server actions call QuadriDCMConnect first. When it returns false, they show a
 * "could not connect" box only if the user did not cancel and the server is still not connected.
 * All members are static. The locally-changed and has-lock caches, their shared timestamps and the
 * recently-created-window field are therefore shared by every model and every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using Cyvovo.Core;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.Log;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Core.Model;
using QuadriBIMClientAPI.Model;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Novapoint.QuadriDCM;
using Cyvovo.Core.Application;
using System.Runtime.CompilerServices;
using Cyvovo.Novapoint.Tools.UI;
using Cyvovo.Core.Collections;
using Polygon2D = Cyvovo.Core.Math.Polygon2D;
using Point2D = Cyvovo.Core.Math.Point2D;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;
using TaskLock = Cyvovo.Beldalio.Core.TaskLock;
using WindowType = Cyvovo.Beldalio.Tools.UI.WindowType;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    using ProxyState = QuadriBIMClientAPI.Model.ProxyState;

    /// <summary>
    /// A stateless facade of static routines. Its only state is the static caches and the
    /// window-capture field below, which is why every helper can be called without an instance.
    /// </summary>
    public class ServerUI
    {
        /// <summary>
        /// Cached result of Utilities.IsLocallyChanged per model, filled by
        /// IsLocallyChangedUseCache and cleared per model by RefreshLocallyChangedFlag. An entry
        /// that has become true is never rechecked until it is removed.
        /// </summary>
        private static Dictionary<QuadriModel, bool> m_IsModelLocallyChanged = new Dictionary<QuadriModel, bool>();
        /// <summary>
        /// Cached has-lock flag per model. HasLock recomputes it from the workset properties at
        /// most every 2000 ms, or at once for a model it has not seen.
        /// </summary>
        private static Dictionary<QuadriModel, bool> m_HasLock = new Dictionary<QuadriModel, bool>();
        /// <summary>
        /// One timestamp for all models, in Environment.TickCount milliseconds. A recheck of any
        /// model restarts the 5000 ms wait for every other model.
        /// </summary>
        private static int m_LastCheckForLocallyChanged = System.Environment.TickCount;
        /// <summary>
        /// Shared timestamp for m_HasLock, with the same one-for-all-models behaviour as the
        /// locally-changed timestamp.
        /// </summary>
        private static int m_LastCheckForHasLock = System.Environment.TickCount;
        /// <summary>
        /// Developer log through log4net, separate from the user log that
        /// ApplicationBase.GetUserLogger returns and that several methods here write to or clear.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Written only by WindowManager_WindowsChanged. It is reset and read by
        /// OpenWindowWithTargetAndDrawingRules while that method holds the event subscription.
        /// </summary>
        private static UiWindowBase m_RecentlyCreatedWindow = null;

        /// <summary>
        /// Upper bound on the length of names built by GetSuggestedQuadriModelName, suffix
        /// included. A name such as "Base_12" must fit in 20 characters.
        /// </summary>
        internal static int WorkSetNameMaxLength => 20;

        /// <summary>
        /// Convenience overload that parents the login dialog to the application's main form.
        /// </summary>
        internal static bool QuadriDCMConnect(string quadriModelName, out bool loginCancelled)
        {
            return QuadriDCMConnect(quadriModelName, Cyvovo.Core.Application.ApplicationBase.Instance.MainForm, out loginCancelled);
        }

        /// <summary>
        /// Returns true only when the session is connected and
        /// Utilities.CheckProjectAndModelExistence confirms the project and model. It tries, in
        /// order: an existing connection, single sign-on, stored credentials when forms are
        /// suppressed, and then the login dialog in a retry loop. loginCancelled is true only when
        /// the user dismissed the dialog with Cancel or the single sign-on call reported a cancel.
        /// Callers use this to tell a deliberate cancel from a failed connection.
        /// </summary>
        internal static bool QuadriDCMConnect(string quadriModelName, System.Windows.Forms.Form parentForm, out bool loginCancelled)
        {
            // Cleared first so every early return reports "not cancelled" unless a later step sets
            // it.
            loginCancelled = false;
            ServerProperties serverProperties = Utilities.getWorksetProperties(quadriModelName);
            // Without stored workset properties there is nothing to connect to. The result is
            // false with loginCancelled still false, so callers treat it as a connection failure.
            if (serverProperties == null)
            {
                return false;
            }

            string userName = string.Empty;
            string dcmWeb = string.Empty;
            string serverName = string.Empty;
            string serverPort = string.Empty;
            bool serverUseSsl = false;

            // The proxy values from configuration overwrite whatever the stored properties held.
            // This happens before any connect attempt, so every path below uses the configured
            // proxy.
            serverProperties.ProxySetting = (ProxyState)NovapointConfiguration.ProxySetting;
            serverProperties.ProxyName = NovapointConfiguration.ProxyName;
            serverProperties.ProxyPort = NovapointConfiguration.ProxyPort.ToString();

            try
            {
                // An existing session is reused as it is. Only the project and model check runs,
                // and no dialog is shown.
                if (ServerManagerFactory.Instance().isConnected(serverProperties))
                {
                    bool successOne = Utilities.CheckProjectAndModelExistence(quadriModelName);
                    return successOne;
                }
                else
                {
                    // Single sign-on accounts never see the password dialog. The result is the
                    // sign-on result combined with the existence check.
                    if (serverProperties != null && serverProperties.UseSSOLogin)
                    {
                        bool temp = Utilities.DoSingleSignOnLogin(serverProperties, out loginCancelled);
                        bool successTwo = temp && Utilities.CheckProjectAndModelExistence(quadriModelName);
                        return successTwo;
                    }

                    if (serverProperties != null)
                    {
                        userName = serverProperties.UserName;
                        serverName = serverProperties.ServerName;
                        dcmWeb = serverProperties.QMMName;
                        serverPort = serverProperties.Port;
                        serverUseSsl = serverProperties.UseSSL;
                    }

                    NovapointLoginForm loginForm = new NovapointLoginForm();
                    loginForm.UserName = userName;
                    loginForm.ServerName = serverName;
                    loginForm.ServerQMMWeb = dcmWeb;
                    loginForm.ServerPort = serverPort;
                    loginForm.ServerUseSSL = serverUseSsl;
                    loginForm.ShowAutoLogin = false;
                    // A stored user name locks the user name field, so the dialog can only be used
                    // to enter the password for that account.
                    if (userName != string.Empty)
                    {
                        loginForm.UserNameTextBoxEnabled = false;
                    }

                    // When forms are suppressed, the credentials the form holds after
                    // InitUidAndPwd are tried once without showing it. If that connect fails,
                    // execution falls through to the interactive loop below.
                    if (!Novapoint.ShowForm)
                    {
                        loginForm.InitUidAndPwd();
                        string userNameTmp = loginForm.UserName;
                        string passwordTmp = loginForm.Password;
                        if (ServerManagerFactory.Instance().connect(userNameTmp, passwordTmp, serverProperties))
                        {
                            bool temp = Utilities.CheckProjectAndModelExistence(quadriModelName);
                            return temp;
                        }
                    }

                    // Each pass shows the dialog again. The loop exits on success, on any result
                    // other than OK, when the licence limit is exceeded, or when an exception is
                    // not handled.
                    while (true)
                    {
                        try
                        {
                            if (loginForm.ShowDialog(parentForm) == DialogResult.OK)
                            {
                                string userName2 = loginForm.UserName;
                                string password = loginForm.Password;
                                // Subscribed here so that low-space warnings raised while
                                // connecting appear as a message box. The outer finally removes
                                // the subscription on every exit path.
                                ServerManagerFactory.Instance().QuadriLowSpaceWarning += new QuadriLowSpaceWarningDelegate(ServerUI_QuadriLowSpaceWarning);

                                bool connectOk = false;
                                loginCancelled = false;
                                // Single sign-on settings win over the typed credentials even
                                // after the dialog has returned OK.
                                if (serverProperties != null && serverProperties.UseSSOLogin)
                                {
                                    connectOk = Utilities.DoSingleSignOnLogin(serverProperties, out loginCancelled);
                                }
                                else
                                {
                                    connectOk =  ServerManagerFactory.Instance().connect(userName2, password, serverProperties);
                                }

                                if (connectOk)
                                {
                                    bool temp = Utilities.CheckProjectAndModelExistence(quadriModelName);
                                    return temp;
                                }

                                // A failed connect, whether by sign-on or credentials, goes round
                                // again and shows the dialog with its current contents.
                                continue;
                            }

                            // Any non-OK result ends the attempt with false. Only Cancel marks it
                            // as a user cancel.
                            if (DialogResult.Cancel == loginForm.DialogResult)
                            {
                                loginCancelled = true;
                            }

                            return false;
                        }
                        catch (ServerAccessException serverAccessException)
                        {
                            // HandleServerAccessException decides whether the error counts as
                            // handled. Unhandled errors propagate unchanged, and handled ones drop
                            // the session and retry.
                            if (!ServerOperations.HandleServerAccessException(serverAccessException))
                            {
                                throw;
                            }

                            // The session is logged out so the next loop pass starts from a
                            // disconnected state, not a half-open one.
                            if (ServerManagerFactory.Instance().isConnected(serverProperties))
                            {
                                ServerManagerFactory.Instance().logout();
                            }

                            // Retrying cannot help once the licence count is exceeded, so the loop
                            // stops here with false.
                            if (serverAccessException.nvdbExceptionType == NvdbExceptionType.LicenceNumberExceeded)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            catch (ServerAccessException serverAccessException2)
            {
                // Catches server errors from the paths outside the loop, such as the existence
                // checks and the first sign-on. Handled ones end in the false return below.
                if (!ServerOperations.HandleServerAccessException(serverAccessException2))
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every exit, including the early returns that never subscribed. Removing
                // a delegate that was never added leaves the event unchanged.
                ServerManagerFactory.Instance().QuadriLowSpaceWarning -= new QuadriLowSpaceWarningDelegate(ServerUI_QuadriLowSpaceWarning);
            }

            return false;
        }

        /// <summary>
        /// Handler for the server's low-space event. It shows the message text as a warning box
        /// owned by the main form.
        /// </summary>
        private static void ServerUI_QuadriLowSpaceWarning(string msg)
        {
            MessageBox.Show(ApplicationBase.Instance.MainForm, msg, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Compares the model's feature catalogue with the server's type registry and returns true
        /// when the model can be used with it. An invalid server version or incompatible catalogues
        /// produce an error box and false. A compatible but different catalogue patches the model's
        /// registry id, reloads the model and writes an upgrade line to the user log.
        /// </summary>
        internal static bool EnsureFeatureCatalogVersion(QuadriModel quadriModel)
        {
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            FeatureCatalogueInfo oldInfo = quadriModel.Project.FeatureCatalogue; //Description in model.
            QuadriBIMClientAPI.Model.TypeRegistryInfoWrapper ccvInfo = ServerManagerFactory.Instance().getTypeRegistryInfo();

            // Server identity and version are combined with the model's existing Owner and
            // Producer, so those two values survive an upgrade.
            var newInfo = new FeatureCatalogueInfo(ccvInfo.Id, ccvInfo.Name, ccvInfo.Standard, ccvInfo.Version, ccvInfo.Date, oldInfo.Owner, oldInfo.Producer);
            // A version equal to new Version(), that is 0.0, is treated as unreadable, and the raw
            // server version text is shown in the error.
            if (newInfo.Ver == new Version())
            {
                MessageBox.Show(
                    string.Format(Resource1.FeatureCatalogueVersionStringIsInvalid, ccvInfo.Version),
                    System.Windows.Forms.Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // The model side is built with the Backward flag and the server side with None. This
            // makes the two IsCompatible calls below asymmetric checks, not the same test run
            // twice.
            var modelCcvInfo = new ModelInfo(oldInfo.Standard, oldInfo.Ver, ModelInfo.CompatibilityFlags.Backward);
            var quadriCcvInfo = new ModelInfo(newInfo.Standard, newInfo.Ver, ModelInfo.CompatibilityFlags.None);
            if (modelCcvInfo.IsCompatible(newInfo.AllStandards))
            {
                // Is in some cases even up to date
                if (quadriCcvInfo.IsCompatible(modelCcvInfo))
                {
                    return true;
                }

                // The model is pointed at the server's registry id and reloaded. Objects held from
                // the model before this call may no longer match the reloaded state.
                quadriModel.PatchTypeRegistryIdAndReloadModel(ccvInfo.Id);
                log.Info(string.Format(Resource1.FeatureCatalogueWasUpgradedMessage, modelCcvInfo, quadriCcvInfo));
                return true;
            }
            MessageBox.Show(
                    string.Format(Resource1.FeatureCataloguesAreIncompatible, modelCcvInfo, quadriCcvInfo),
                    System.Windows.Forms.Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Rebuilds the LockedByUser field of every task definition, subfolder and the task root
        /// from the server's lock list. A list passed in is used as given, and a null list is
        /// fetched online. It returns without changes if the connection fails.
        /// </summary>
        internal static void RefreshReservationStatus(QuadriModel quadriModel, List<LockWrapper> lockList = null)
        {
            var started = false;
            var quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(quadriModel);
            bool loginCancelled;
            // When the user cancelled the login, the method returns silently. Otherwise the error
            // box appears only if the server is also still disconnected.
            if (!QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                if (!loginCancelled)
                {
                    var props = Utilities.getWorksetProperties(quadriModelName);
                    if (!ServerManagerFactory.Instance().isConnected(props))
                    {
                        var errorMessage = $"Could not connect to server '{props.ServerName}'.";
                        m_Log.Error(errorMessage);
                        MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, props.ServerName), ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                return;
            }


            // Wraps all flag changes in one update. EndUpdate sits in the finally block so an
            // exception cannot leave the model in update mode.
            quadriModel.BeginUpdate();

            try
            {
                ServerOperations.NextSubOperationStarted(Resource1.SubOperation_RefreshReservationStatus);
                // Set only after the sub-operation has started, so the finally block never
                // completes a sub-operation it did not open, for example if BeginUpdate's
                // successor throws early.
                started = true;
                // Every owner is cleared first. A task whose lock no longer exists on the server
                // ends up with an empty owner, not a stale one.
                quadriModel.TaskRoot.ForEachTaskDefinition(taskDef => taskDef.LockedByUser = "");
                quadriModel.TaskRoot.ForEachSubFolder(taskDef => taskDef.LockedByUser = "");
                quadriModel.TaskRoot.LockedByUser = "";
                
                //Check online to be sure to get updated information
                if (lockList == null)
                {
                    lockList = ServerManagerFactory.Instance().getListOfLocksIDsOnly();
                }

                // Only locks of type Task are applied, matched by TaskTypeID. If two locks name
                // the same task type, the one later in the list sets the final owner.
                foreach (var i in lockList)
                {
                    foreach (var j in i.FeatureTypes.Where(X => X.LockType == LockTypeEnum.Task))
                    {
                        var taskTypeId = j.Id;
                        var userName = i.UserName;
                        quadriModel.TaskRoot.ForEachTaskDefinition(taskDef =>
                        {
                            if (taskDef.TaskTypeID == taskTypeId)
                            {
                                taskDef.LockedByUser = userName;
                            }
                        });

                        quadriModel.TaskRoot.ForEachSubFolder(taskDef =>
                        {
                            if (taskDef.TaskTypeID == taskTypeId)
                            {
                                taskDef.LockedByUser = userName;
                            }
                        });

                        if (quadriModel.TaskRoot.TaskTypeID == taskTypeId)
                        {
                            quadriModel.TaskRoot.LockedByUser = userName;
                        }
                    }
                }
            }
            finally
            {
                quadriModel.EndUpdate();
                if (started)
                {
                    ServerOperations.CurrentSubOperationCompleted();
                }
            }
        }

        /// <summary>
        /// Maps TaskTypeID to task name for LogLostPredecessors. Dictionary.Add throws
        /// ArgumentException if two task definitions share a TaskTypeID.
        /// </summary>
        internal static Dictionary<int, string> GetTaskDefinitionMap(QuadriModel quadriModel)
        {
            var taskDefinitionMap = new Dictionary<int, string>();
            quadriModel.TaskRoot.ForEachTaskDefinition(taskDef => taskDefinitionMap.Add(taskDef.TaskTypeID, taskDef.Name));
            return taskDefinitionMap;
        }

        /// <summary>
        /// Writes one user-log warning per lost predecessor link. Ids missing from the map are
        /// shown as numbers: with task 42 unknown and predecessor 7 named "Base", the warning uses
        /// "42" and "Base". The sub-operation is completed before the warnings are written.
        /// </summary>
        internal static void LogLostPredecessors(Dictionary<int, List<int>> lostPredecessors, Dictionary<int, string> taskDefinitionMap)
        {
            ServerOperations.NextSubOperationStarted(Resource1.SubOperation_WarnAboutLostPredecessors);
            var warnings = new List<string>();
            foreach (var taskId in lostPredecessors.Keys)
            {
                foreach (var lostPredecessorId in lostPredecessors[taskId])
                {
                    var taskName = taskDefinitionMap.ContainsKey(taskId) ? taskDefinitionMap[taskId] : taskId.ToString();
                    var predecessorName = taskDefinitionMap.ContainsKey(lostPredecessorId) ? taskDefinitionMap[lostPredecessorId] : lostPredecessorId.ToString();
                    var warning = string.Format(Resource1.TaskHasLostPredecessorWarning, taskName, predecessorName);
                    warnings.Add(warning);
                }
            }

            ServerOperations.CurrentSubOperationCompleted();

            var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            foreach (var warning in warnings)
            {
                userLog.WarnFormat(warning);
            }
        }

        /// <summary>
        /// Asks for confirmation, refuses while attachments are open, releases the server lock if
        /// one is held, and only then deletes the model and its folder. If releasing the lock fails
        /// to log in, the workset is kept on disk so the lock is not left orphaned without a local
        /// copy.
        /// </summary>
        internal static void DeleteWorkset(QuadriModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // The locally-changed question uses the uncached check, so the warning reflects the
            // current state, not a result up to five seconds old.
            if (Utilities.IsLocallyChanged(model) && !DeleteLocallyChangedQuestion(model))
            {
                return;
            }

            if (!RemoveModelQuestion(model))
            {
                return;
            }

            if (HasOpenAttachments(model))
            {
                return;
            }

            ClearUserLog();

            var deleteModel = true;

            // HasLock reads only the locally stored WorksetId, not the server. The result may come
            // from a cache up to two seconds old.
            if (HasLock(model))
            {
                ReleaseLock(model, out bool loginOk);
                if (!loginOk)
                {
                    deleteModel = false;
                }
            }

            if (deleteModel)
            {
                RemoveModel(model, true);
            }
        }

        /// <summary>
        /// Turns a workset into an unconnected local copy. It releases the lock, deletes the server
        /// XML file, clears read-only on every task, and sets the ReadOnly flag to false on every
        /// feature and net element. It stops early if attachments are open or the login for
        /// releasing the lock fails.
        /// </summary>
        internal static void DebugDisconnectWorkset(QuadriModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            if (HasOpenAttachments(model))
            {
                return;
            }

            ClearUserLog();
            if (HasLock(model))
            {
                ReleaseLock(model, out bool loginOk);
                if (!loginOk)
                {
                    return;
                }
            }

            // The flag rewrites below are bracketed by BeginUpdate and EndUpdate. An exception
            // between them is not caught here, so it would leave the update open.
            model.BeginUpdate();

            var xmlFilename = ServerXml.CreateFileName(model);
            try
            {
                // File.Delete does not throw when the file is already gone. Only an IOException,
                // such as a file in use, shows the message, and the rest of the disconnect
                // continues anyway.
                File.Delete(xmlFilename);
            }
            catch (IOException)
            {
                MessageBox.Show("The file " + xmlFilename + " is in use and cannot be deleted.");
            }

            // A flag map that contains only ReadOnly="False" is assigned to each item. Other flags
            // an item had are replaced by this map, not merged with it.
            var newFlagValues = new Dictionary<string, string>
            {
                {
                    "ReadOnly",
                    false.ToString()
                }
            };
            var setReadOnlyOnAll = true;

            // QuadriTaskDefinition has its own debug setter, called with setReadOnlyOnAll. Every
            // other task index entry has only its ReadOnly property cleared.
            foreach (var taskDef in model.TaskTree.TaskIndex.All)
            {
                if (taskDef is QuadriTaskDefinition)
                {
                    (taskDef as QuadriTaskDefinition).DebugSetReadOnly(false, setReadOnlyOnAll);
                }
                else
                {
                    taskDef.ReadOnly = false;
                }
            }

            var featureSet = model.Project.GetCompleteFeatureSet();
            for (var i = 0; i < featureSet.Count; ++i)
            {
                featureSet.GetItem(i).Flags = newFlagValues;
            }

            var netSet = model.Project.GetCompleteNetElementSet();
            for (var i = 0; i < netSet.Count; ++i)
            {
                netSet.GetItem(i).Flags = newFlagValues;
            }

            model.EndUpdate();
        }

        /// <summary>
        /// Returns true only for Yes. Closing the box counts as No, so the delete is abandoned.
        /// </summary>
        private static bool DeleteLocallyChangedQuestion(QuadriModel model)
        {
            var result = MessageBox.Show(string.Format(Resource1.ServerUI_DeleteActiveWorkset_LocalChangesWarning, model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// Yes/No confirmation for removing the model. Any answer other than Yes returns false.
        /// </summary>
        private static bool RemoveModelQuestion(IModel model)
        {
            var result = MessageBox.Show(string.Format(Resource1.ServerUI_DeleteActiveWorkset_RemoveModelWarning, model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            return result == DialogResult.Yes;
        }

        /// <summary>
        /// loginOk becomes true as soon as the connection succeeds, even when the lock has already
        /// gone from the server; in that case only a message is shown. The model is unlocked only
        /// when its WorksetId appears in the server's current lock id list.
        /// </summary>
        private static void ReleaseLock(QuadriModel model, out bool loginOk)
        {
            loginOk = false;
            var props = Utilities.getWorksetProperties(model);
            var quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);
            bool loginCancelled;
            if (QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                loginOk = true;
                if (ServerManagerFactory.Instance().getListOfLockIds().Exists(x => x == props.WorksetId))
                {
                    ServerManagerFactory.Instance().unlockModel(quadriModelName, props);
                }
                else
                {
                    MessageBox.Show(Resource1.ServerUI_DeleteWorkset_Lock_has_already_been_deleted_on_server, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK);
                }
            }
            else if (!loginCancelled && !ServerManagerFactory.Instance().isConnected(props))
            {
                var errorMessage = $"Could not connect to server '{props.ServerName}'.";
                m_Log.Error(errorMessage);
                MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, props.ServerName), ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the user log before a delete or disconnect, so that log then holds only that
        /// operation's messages.
        /// </summary>
        private static void ClearUserLog()
        {
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Clear();
        }

        /// <summary>
        /// Returns true when the user cancelled the open-attachments dialog, which tells callers to
        /// abort. Returns false once no attachments remain open.
        /// </summary>
        private static bool HasOpenAttachments(QuadriModel model)
        {
            // Shows the list modally over the main form. CheckAttachments turns a Cancel result
            // into the exception caught below.
            Func<List<QuadriTaskDefinition>, DialogResult> showOpenAttachments =
                (openAttachments) =>
                {
                    var openAttachmentsForm = new Cyvovo.Novapoint.Forms.ShowTasksWithOpenAttachmentsForm(openAttachments);
                    return openAttachmentsForm.ShowDialog(ApplicationBase.Instance.MainForm);
                };

            try
            {
                CheckAttachments(model, showOpenAttachments);
            }
            catch (OperationCanceledException)
            {
                m_Log.Warn("User canceled transaction");
                return true;
            }
            return false;
        }

        #region Receive in new transaction

        /// <summary>
        /// With preview, the updates are fetched, received task changes are reloaded, and either an
        /// up-to-date message or the receive dialog is shown. Without preview, the dialog runs the
        /// receive itself, and only a successful run reloads tasks and writes the transaction log
        /// to the user log.
        /// </summary>
        internal static void QuadriDCMReceive(QuadriModel qm, bool usePreview)
        {
            if (usePreview)
            {
                var serverUpdates = GetServerUpdates(qm);
                // Null means the connection, the catalogue check or the transaction-log request
                // failed, and each of those has already informed the user.
                if (serverUpdates != null)
                {
                    ReloadReceivedTasks(qm, serverUpdates);
                    // Blocks the calling thread for one second before either dialog appears.
                    System.Threading.Thread.Sleep(1000);

                    if (serverUpdates.IsEmpty())
                    {
                        new QuadriDCMMessageDialog(qm.Name + " " + Resource1.QuadriDCMReceive_IsUpToDate + ".") { MessageState = QuadriDCMMessageDialog.QuadriDCMMesage.Information }.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
                    }
                    else
                    {
                        var newWindow = new QuadriDCMReceiveDialog(qm, serverUpdates, ServerManagerFactory.Instance().loggedInUserName());
                        newWindow.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
                    }
                }
            }
            else
            {
                // Constructed without server updates. They become available through
                // CurrentServerUpdates once RunReceiveWithoutPreview has run.
                var newWindow = new QuadriDCMReceiveDialog(qm);

                if (newWindow.RunReceiveWithoutPreview())
                {
                    ReloadReceivedTasks(qm, newWindow.CurrentServerUpdates);
                    SendTransactionLogToUserLog(qm, newWindow.CurrentServerUpdates);
                }
            }
        }

        /// <summary>
        /// The tasks a receive takes into the workset stand in its task file: the model reads its task tree again.
        /// </summary>
        private static void ReloadReceivedTasks(QuadriModel qm, ServerUpdates serverUpdates)
        {
            // Only transactions that carry task types change the task file. Feature-only updates
            // do not reload the task model.
            if (serverUpdates.TransactionList.Any(transaction => transaction.TaskTypeList.Count > 0))
            {
                qm.ReloadTaskModel();
            }
        }

        /// <summary>
        /// Writes a readable summary of received transactions to the user log. Non-empty
        /// transactions each get a header, then task changes if any, then per-type counts of added,
        /// updated and deleted features and net elements. An empty update set gives a single
        /// up-to-date line.
        /// </summary>
        internal static void SendTransactionLogToUserLog(QuadriModel qm, ServerUpdates serverUpdates)
        {
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            if (serverUpdates.IsEmpty())
            {
                log.InfoFormat(qm.Name + " " + Resource1.QuadriDCMReceive_IsUpToDate + ".");
            }
            else
            {
                foreach (var trans in serverUpdates.TransactionList)
                {
                    // The transaction date is converted to local time and formatted with the
                    // current culture's long date and long time patterns, so the log text depends
                    // on the user's locale.
                    var dateStr = Convert.ToDateTime(trans.TransactionDate).ToLocalTime().ToLongDateString();
                    var timeStr = Convert.ToDateTime(trans.TransactionDate).ToLocalTime().ToLongTimeString();
                    var userName = trans.UserName;
                    var description = trans.TaskDescription;

                    // Empty transactions are skipped entirely, header included.
                    if (!trans.IsEmpty())
                    {
                        log.InfoFormat(Resource1.ReceiveToUserLog_TransactionHeader, description, dateStr, timeStr, userName);

                        if (trans.TaskTypeList.Count != 0)
                        {
                            log.InfoFormat("   " + Resource1.ReceiveToUserLog_TaskChangesReceivedHeader);

                            foreach (var task in trans.TaskTypeList)
                            {
                                var taskName = task.Name;
                                var changeTypeText = "";
                                // Change types other than add, update and delete leave the text
                                // empty, so the task name is logged with no action word.
                                switch (task.ChangeType)
                                {
                                    case ChangeTypeEnum.Add: changeTypeText = Resource1.ReceiveToUserLog_Added; break;
                                    case ChangeTypeEnum.Update: changeTypeText = Resource1.ReceiveToUserLog_Updated; break;
                                    case ChangeTypeEnum.Delete: changeTypeText = Resource1.ReceiveToUserLog_Deleted; break;
                                    default: break;
                                }

                                log.InfoFormat("      '{0}' {1}", taskName, changeTypeText);
                            }
                        }

                        // This header is written for every non-empty transaction, even when no
                        // feature type below produces a line.
                        log.InfoFormat("   " + Resource1.ReceiveToUserLog_FeatureChangesReceivedHeader);
                        foreach (var featType in trans.FeatureTypeList)
                        {
                            // Features are bucketed by change type. Counts are only shown for
                            // types with at least one change, for example "'Road': 3 Added; 2
                            // Deleted" when nothing was updated.
                            var added = new List<Feature>();
                            var updated = new List<Feature>();
                            var deleted = new List<Feature>();
                            foreach (var feat in featType.FeatureList)
                            {
                                switch (feat.ChangeType)
                                {
                                    case ChangeTypeEnum.Add: added.Add(feat); break;
                                    case ChangeTypeEnum.Update: updated.Add(feat); break;
                                    case ChangeTypeEnum.Delete: deleted.Add(feat); break;
                                    default: break;
                                }
                            }

                            var addedText = added.Count > 0 ? string.Format("{0} {1}", added.Count, Resource1.ReceiveToUserLog_Added) : "";
                            var updatedText = updated.Count > 0 ? string.Format("{0} {1}", updated.Count, Resource1.ReceiveToUserLog_Updated) : "";
                            var deletedText = deleted.Count > 0 ? string.Format("{0} {1}", deleted.Count, Resource1.ReceiveToUserLog_Deleted) : "";
                            if (added.Count > 0 || updated.Count > 0 || deleted.Count > 0)
                            {
                                string str = addedText;
                                if (updatedText != String.Empty)
                                {
                                    str += "; " + updatedText;
                                }

                                if (deletedText != String.Empty)
                                {
                                    str += "; " + deletedText;
                                }

                                log.InfoFormat("      '{0}': {1}", featType.Name, str);
                            }
                        }

                        // Net elements are summarised with the same bucketing and joining as
                        // features, under their own header.
                        log.InfoFormat("   " + Resource1.ReceiveToUserLog_NetElementChangesReceivedHeader);
                        foreach (var netElType in trans.NetElementTypeList)
                        {
                            var added = new List<NetElement>();
                            var updated = new List<NetElement>();
                            var deleted = new List<NetElement>();
                            foreach (var feat in netElType.NetElementList)
                            {
                                switch (feat.ChangeType)
                                {
                                    case ChangeTypeEnum.Add: added.Add(feat); break;
                                    case ChangeTypeEnum.Update: updated.Add(feat); break;
                                    case ChangeTypeEnum.Delete: deleted.Add(feat); break;
                                    default: break;
                                }
                            }

                            var addedText = added.Count > 0 ? string.Format("{0} {1}", added.Count, Resource1.ReceiveToUserLog_Added) : "";
                            var updatedText = updated.Count > 0 ? string.Format("{0} {1}", updated.Count, Resource1.ReceiveToUserLog_Updated) : "";
                            var deletedText = deleted.Count > 0 ? string.Format("{0} {1}", deleted.Count, Resource1.ReceiveToUserLog_Deleted) : "";
                            if (added.Count > 0 || updated.Count > 0 || deleted.Count > 0)
                            {
                                string str = addedText;
                                if (updatedText != String.Empty)
                                {
                                    str += "; " + updatedText;
                                }

                                if (deletedText != String.Empty)
                                {
                                    str += "; " + deletedText;
                                }

                                log.InfoFormat("      '{0}': {1}", netElType.Name, str);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the server's transaction log for the model, or null when the model is null, the
        /// connection fails, the feature catalogue check fails, or the request does not end with
        /// SUCCESS. The request runs inside ServerOperations.StartProcess as a single
        /// sub-operation.
        /// </summary>
        private static ServerUpdates GetServerUpdates(QuadriModel quadriModel)
        {
            if (quadriModel == null)
            {
                return null;
            }

            var worksetProperties = Utilities.getWorksetProperties(quadriModel);
            var serverUpdates = new ServerUpdates();

            var quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(quadriModel);
            bool loginCancelled;
            if (!QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                if (!loginCancelled && !ServerManagerFactory.Instance().isConnected(worksetProperties))
                {
                    var errorMessage = $"Could not connect to server '{worksetProperties.ServerName}'.";
                    m_Log.Error(errorMessage);
                    MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, worksetProperties.ServerName), ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return null;
            }

            // The wait cursor also covers the catalogue check, including its possible patch and
            // reload of the model.
            using (new WaitCursor())
            {
                if (!EnsureFeatureCatalogVersion(quadriModel))
                {
                    return null;
                }

                // Starts as SUCCESS and is changed only inside the lambda. After StartProcess
                // returns, this value decides whether serverUpdates is returned.
                QuadriBIMClientAPI.Model.ServerOperationStatusCodeEnum statusCode = ServerOperationStatusCodeEnum.SUCCESS;
                ServerOperations.StartProcess(Resource1.QuadriDCMReceive_CheckingForUpdates + " " + quadriModel.Name, Resource1.QuadriDCMReceive_CheckingOperationDescription, 1,
                    () =>
                    {
                        ServerOperations.NextSubOperationStarted(Resource1.SubOperation_GetTransactionLog);
                        try
                        {
                            // The out argument replaces the empty ServerUpdates created above, so
                            // the captured variable holds the server's result after this call.
                            statusCode = ServerManagerFactory.Instance().getTransactionLog(quadriModelName, worksetProperties, out serverUpdates);
                            // The lambda's return value is the result of CheckErrorCode for this
                            // status.
                            if (Utilities.CheckErrorCode(statusCode, quadriModelName))
                            {
                                return true;
                            }

                            return false;
                        }
                        finally
                        {
                            ServerOperations.CurrentSubOperationCompleted();
                        }
                    });

                if (statusCode == ServerOperationStatusCodeEnum.SUCCESS)
                {
                    return serverUpdates;
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the conflicting-locks dialog modally over the main form only when the list has
        /// entries. An empty list does nothing.
        /// </summary>
        internal static void ShowConflictingLocks(QuadriModel quadriModel, List<QuadriBIMClientAPI.Model.LockWrapper> conflictingLocks)
        {
            if (conflictingLocks.Count > 0)
            {
                var showConflictingLocksDialog = new ShowConflictingLocksDialog();
                showConflictingLocksDialog.Init(quadriModel, conflictingLocks);
                showConflictingLocksDialog.ShowDialog(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm);
            }
        }
        #endregion

        /// <summary>
        /// Detaches the model from the current model set and the data manager and disposes it. When
        /// removeFromDisk is true, it also deletes its folder and saves the binder.
        /// </summary>
        private static void RemoveModel(QuadriModel model, bool removeFromDisk)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // The folder is taken before Dispose, because the model is unusable afterwards.
            var path = Path.GetDirectoryName(model.FileName);

            if (ApplicationBase.DataManager.CurrentModelSet != null)
            {
                ApplicationBase.DataManager.CurrentModelSet.Models.Remove(model);
            }
            
            ApplicationBase.DataManager.Models.Remove(model);
            model.Dispose();

            if (path != null && Directory.Exists(path) && removeFromDisk)
            {
                // The process leaves the folder for its parent before deleting it, because Windows
                // cannot delete a directory that is a process's current directory. The old current
                // directory is restored afterwards.
                var oldPath = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(path);
                Directory.SetCurrentDirectory("..");
                Utilities.DeletePathRecursiveWithCallback(path, new List<string>());
                m_Log.DebugFormat("Directory '{0}' deleted", path);
                Directory.SetCurrentDirectory(oldPath);
            }

            // Remove reference to this model
            if (removeFromDisk)
            {
                BinderActions.Save();
            }
        }

        /// <summary>
        /// Repeats the dialog while any task still has an open attachment. Cancel aborts with
        /// OperationCanceledException, and Retry reloads the list. Any other result shows the same
        /// list again, so the loop ends only on Cancel or once a Retry finds nothing open.
        /// </summary>
        private static void CheckAttachments(QuadriModel model, Func<List<QuadriTaskDefinition>, DialogResult> showOpenAttachments)
        {
            var openAttachments = GetOpenAttachments(model);
            while (openAttachments.Any())
            {
                m_Log.DebugFormat("Current model has {0} open attachments", openAttachments.Count);
                var result = showOpenAttachments(openAttachments);
                if (result == DialogResult.Cancel)
                {
                    throw new OperationCanceledException("User Canceled transaction!");
                }

                if (result == DialogResult.Retry)
                {
                    m_Log.Debug("User clicked retry button.. get list of open attachments again..");
                    openAttachments = GetOpenAttachments(model);
                }
            }
        }

        private static List<QuadriTaskDefinition> GetOpenAttachments(QuadriModel model)
        {
            var openAttachments = model.TaskTree.OpenAttachments().ToList();
            return openAttachments;
        }

        private static void BinderSavingFailed(string s1, string s2, Exception e)
        {
            MessageBox.Show(e.ToString());
        }

        /// <summary>
        /// Drops the model's cached flag and restarts the shared timer. For example, after a
        /// refresh at 0 ms, a call to IsLocallyChangedUseCache at 1000 ms re-adds false and returns
        /// it without checking, because 1000 is not greater than 0 + 5000.
        /// </summary>
        internal static void RefreshLocallyChangedFlag(QuadriModel quadriModel)
        {
            if (m_IsModelLocallyChanged.ContainsKey(quadriModel))
            {
                m_IsModelLocallyChanged.Remove(quadriModel);
                m_LastCheckForLocallyChanged = System.Environment.TickCount;
            }
        }

        /// <summary>
        /// Returns the cached locally-changed flag and recomputes it at most every 5000 ms while it
        /// is false. A true value is kept until RefreshLocallyChangedFlag removes it.
        /// </summary>
        private static bool IsLocallyChangedUseCache(QuadriModel quadriModel)
        {
            if (!m_IsModelLocallyChanged.ContainsKey(quadriModel))
            {
                m_IsModelLocallyChanged.Add(quadriModel, false);
            }

            if (!m_IsModelLocallyChanged[quadriModel])
            {
                // Environment.TickCount is an int that wraps to negative after about 24.9 days of
                // uptime. A current value below the stored one resets the timer, so the check does
                // not stall after the wrap.
                if (System.Environment.TickCount < m_LastCheckForLocallyChanged)
                {
                    m_LastCheckForLocallyChanged = System.Environment.TickCount;
                }

                if (System.Environment.TickCount > m_LastCheckForLocallyChanged + 5000)
                {
                    var isLocallyChanged = Utilities.IsLocallyChanged(quadriModel);
                    m_IsModelLocallyChanged[quadriModel] = isLocallyChanged;
                    m_LastCheckForLocallyChanged = System.Environment.TickCount;
                }
            }
            return m_IsModelLocallyChanged[quadriModel];
        }

        /// <summary>
        /// Caches whether the model holds a server lock, recomputed when 2000 ms have passed or
        /// when the model is new to the cache. The workset properties are read on every call, even
        /// when the cached value is used.
        /// </summary>
        private static bool HasLock(QuadriModel quadriModel)
        {

            var worksetProperties = Utilities.getWorksetProperties(quadriModel);

            // Same TickCount wraparound reset as in IsLocallyChangedUseCache.
            if (System.Environment.TickCount < m_LastCheckForHasLock)
            {
                m_LastCheckForHasLock = System.Environment.TickCount;
            }

            if (System.Environment.TickCount > m_LastCheckForHasLock + 2000 || !m_HasLock.ContainsKey(quadriModel))
            {
                if (!m_HasLock.ContainsKey(quadriModel))
                {
                    m_HasLock.Add(quadriModel, false);
                }

                // A positive WorksetId means a lock is held. Zero or a negative value counts as no
                // lock.
                m_HasLock[quadriModel] = worksetProperties.WorksetId > 0;
                m_LastCheckForHasLock = System.Environment.TickCount;
            }

            return m_HasLock[quadriModel];
        }

        /// <summary>
        /// Compares the stream version compiled into the application with the one stored in the
        /// model file. Equal versions pass. A file version that compares greater rejects the model.
        /// A file version that compares lower is upgraded after a successful server login by
        /// writing the compiled version into the file.
        /// </summary>
        internal static bool IsInternalStreamVersionOK(string quadriModelFilename)
        {
            IUserLog log = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);

            var quadriFilename = System.IO.Path.ChangeExtension(quadriModelFilename, null);
            var quadriShortFilename = System.IO.Path.GetFileName(quadriFilename);

            string nvTosStreamVersion = QuadriModel.Info.GetCompiledInternalStreamVersion();
            var modelStreamVersion = QuadriModel.Info.GetInternalStreamVersionFromFile(quadriModelFilename);
            // A missing or empty file version is compared as "0".
            if (String.IsNullOrEmpty(modelStreamVersion))
            {
                modelStreamVersion = "0";
            }

            // The comparison is string-based, not numeric. For example, "3".CompareTo("2") is
            // positive, and only an exact match gives 0.
            string versionCompare = nvTosStreamVersion.CompareTo(modelStreamVersion).ToString();
            if (versionCompare == "0")
            {
                return true;
            }
            string message = "";
            // The file is newer than the application. The user is informed, false is returned, and
            // the file is left unchanged.
            if (nvTosStreamVersion.CompareTo(modelStreamVersion) < 0)
            {
                //TOS Older than model in archive.
                message = string.Format(Resource1.MsgNovapointIsOlderThanWorkset, quadriShortFilename);
                System.Windows.Forms.MessageBox.Show(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm, message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return false;
            }
            else
            {
                message = string.Format(Resource1.MsgNovapointIsDifferentFromModel, quadriShortFilename);
                System.Windows.Forms.MessageBox.Show(Cyvovo.Core.Application.ApplicationBase.Instance.MainForm, message, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                //DCM Newer than model in archive. Needs upgrade
                bool loginCancelled;
                // Passes the file path without its extension where other callers pass a model
                // name. The version is written only after this login succeeds.
                if (QuadriDCMConnect(quadriFilename, out loginCancelled)) //Will open login form...
                {
                    QuadriModel.Info.SetInternalStreamVersionInFile(quadriModelFilename, nvTosStreamVersion);
                    var logMessage = string.Format(Resource1.InternalStreamVersionHasBeenUpgradedForModelX, quadriShortFilename, nvTosStreamVersion);
                    log.Info(logMessage);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a ".QuadriModel" file found recursively by ServerWorksetHelper, then
        /// opens it into the current binder and makes it the active model. It stops on dialog
        /// cancel or a disk-space warning.
        /// </summary>
        internal static void OpenServerWorkset()
        {
            //Show list of worksets.
            FileHandlingPolicies fileHandlingPolicies = new FileHandlingPolicies(Cyvovo.Core.ServiceManager.Instance);
            List<String> filelists = ServerWorksetHelper.GetAllFilesRecursive(".QuadriModel");
            var openWorksetForm = new OpenServerWorksetForm();
            openWorksetForm.Filenames = filelists;
            openWorksetForm.StartPosition = Cyvovo.Core.Application.ApplicationBase.Instance.MainForm.StartPosition;
            if (openWorksetForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string filename = null;
            using (new WaitCursor())
            {
                filename = openWorksetForm.SelectedFile;
                // A false result means the free-space warning applied, and opening is abandoned.
                if (!FileHandlingPolicies.WarnUserIfDriveFreeSpaceTooLow(filename))
                {
                    m_Log.Debug("Return from open workset after showing disk space warning.");
                    return;
                }
            }

            // NewDefaultBinder runs only when no binder exists, because || short-circuits. If
            // creating one fails, nothing is opened.
            var activeBinder = BinderActions.HasCurrentBinder || BinderActions.NewDefaultBinder(); //Will create new binder if needed

            if (activeBinder)
            {
                using (new WaitCursor())
                {
                    QuadriModel quadriModel = fileHandlingPolicies.OpenQuadriModelFileAndAddToBinder(filename);
                    Novapoint.CurrentBinder.ActiveModel = quadriModel;
                }
            }
        }

        /// <summary>
        /// Returns false without side effects if either argument is null. Otherwise it logs off,
        /// clears the manager's active model and marks the operation successful.
        /// </summary>
        internal static bool LogOffFromServer(ServerModelManager serverManager, ServerModel serverModel)
        {
            if (serverManager == null || serverModel == null)
            {
                return false;
            }

            serverModel.LogOff(false);
            serverManager.ActiveServerModelModel = null;
            serverModel.ServerOperationSuccessful();
            return true;
        }

        /// <summary>
        /// Adds the logged-in user to the project's user list when no entry with the same Id
        /// exists. An incomplete project is first fetched in full from the server, so the update
        /// sends the complete project, not the partial one.
        /// </summary>
        internal static void AddAdminUser(ServerProject serverProject)
        {
            var user = ServerManagerFactory.Instance().createLoggedInUser();
            if (serverProject.UserList.Where(X => X.Id == user.Id).Count() == 0)
            {
                ServerProject project;

                if (serverProject.Incomplete)
                {
                    project = ServerManagerFactory.Instance().taskTypeGet(serverProject.Id) as ServerProject;
                }
                else
                {
                    project = serverProject;
                }

                project.UserList.Add(user);
                ServerManagerFactory.Instance().taskTypeUpdate(project);
            }
        }

        /// <summary>
        /// Downloads a model into quadriModelFullName using the selected server's properties,
        /// filled with the logged-in user, the project id and the archive GUID. It then saves those
        /// properties beside the model and loads the downloaded data. A handled
        /// ServerAccessException removes the downloaded folder and returns false.
        /// </summary>
        internal static bool GetModelFromServer(ServerProject serverProject, string quadriModelFullName,
                string downloadDescription, CoordRefSystem worksetCRS, ref List<QuadriBIMClientAPI.Model.LockWrapper> lockList)
        {
            // The caller's list is reset first, so it stays null unless downloadQuadriModel fills
            // it.
            lockList = null;
            if (serverProject == null || worksetCRS == null)
            {
                return false;
            }

            var worksetProperties = ServerManagerFactory.Instance().getSelectedServerProperties();
            worksetProperties.UserName = ServerManagerFactory.Instance().loggedInUser();
            worksetProperties.ProjectId = serverProject.Id;
            worksetProperties.ModelGuid = ServerManagerFactory.Instance().getArchive().GUID;

            ServerOperationStatusCodeEnum status;
            try
            {
                status = ServerManagerFactory.Instance().downloadQuadriModel(quadriModelFullName, worksetProperties, worksetCRS, out lockList);
                // The boolean result of CheckErrorCode is not used here. A non-success status
                // still continues to the save and load below and is reported only by the return
                // value.
                Utilities.CheckErrorCode(status, quadriModelFullName);
            }
            catch (ServerAccessException serverAccessException)
            {
                m_Log.Warn("Got ServerAccessException when calling downloadQuadriModel(..)", serverAccessException);
                if (!ServerOperations.HandleServerAccessException(serverAccessException))
                {
                    // For unexpected exceptions we simply throw it on.
                    throw;
                }

                // Undoes the partial download so a failed attempt leaves no half-written workset
                // folder.
                RemoveDownloadedModel(quadriModelFullName);
                return false;
            }
            
            // The properties file name is the model name plus ".Server.xml", so "D:\\Jobs\\A"
            // gives "D:\\Jobs\\A.Server.xml".
            Utilities.SaveWorksetServerPropertiesToFile(quadriModelFullName + ".Server.xml", worksetProperties);

            // LoadFrom receives 0 when the TransactionCheckHeights setting is on and -1 otherwise.
            int geoSRID = NovapointConfiguration.TransactionCheckHeights ? 0 : -1;
            var attr = ProjectFolderAttributesStore.CreateFromLocalPath(quadriModelFullName);
            QuadriModel.GetDownloadedModelOperation(quadriModelFullName, worksetProperties.ProjectId, worksetProperties.QMMName).LoadFrom(attr, geoSRID);
            return status == ServerOperationStatusCodeEnum.SUCCESS;
        }

        /// <summary>
        /// Will delete the folder and all files downloaded from server. Usefull if something gone wrong. Can be used to "undo" a server-download
        /// </summary>
        /// <param name="quadriModelFullName"></param>
        internal static void RemoveDownloadedModel(string quadriModelFullName)
        {
            var path = Path.GetDirectoryName(quadriModelFullName);
            if (path != null && Directory.Exists(path))
            {
                // Moves the process to the parent folder so the target is not its current
                // directory during deletion. The process stays in that parent afterwards.
                Directory.SetCurrentDirectory(path);
                Directory.SetCurrentDirectory("..");
                Utilities.DeletePathRecursiveWithCallback(path, new List<string>());
                m_Log.WarnFormat("Folder '{0}' removed", path);
            }
        }

        /// <summary>
        /// Flattens a single target or a List&lt;object&gt; of targets into task types. Composite
        /// task definitions and task folders add themselves and, when includeSubtasks is set, their
        /// sub task types. Plain task definitions add only themselves, and any other object is
        /// ignored.
        /// </summary>
        internal static List<QuadriTaskType> ConvertToTaskTypeList(object target, bool includeSubtasks)
        {
            List<object> selectedTaskTypes;
            if (target is List<object>)
            {
                selectedTaskTypes = target as List<object>;
            }
            else
            {
                selectedTaskTypes = new List<object>();
                selectedTaskTypes.Add(target);
            }
            var selectedQuadriTaskTypes = new List<QuadriTaskType>();
            foreach (var targetObject in selectedTaskTypes)
            {
                // The composite test comes first, so an object that could also match a later test
                // takes the composite branch with its subtask handling.
                if (targetObject is QuadriCompositeTaskDefinition)
                {
                    var qctd = targetObject as QuadriCompositeTaskDefinition;
                    selectedQuadriTaskTypes.Add(qctd);
                    if (includeSubtasks)
                    {
                        // Uses an as cast, so a sub item that is not a QuadriTaskType would be
                        // added as a null entry.
                        qctd.ForEachSubTaskType((taskDef) => selectedQuadriTaskTypes.Add(taskDef as QuadriTaskType));
                    }
                }
                else
                {
                    if (targetObject is QuadriTaskDefinition)
                    {
                        selectedQuadriTaskTypes.Add(targetObject as QuadriTaskType);
                    }
                    else if (targetObject is QuadriTaskFolder)
                    {
                        var qtf = targetObject as QuadriTaskFolder;
                        selectedQuadriTaskTypes.Add(qtf);
                        if (includeSubtasks)
                        {
                            qtf.ForEachSubTaskType((taskDef) => selectedQuadriTaskTypes.Add(taskDef as QuadriTaskType));
                        }
                    }
                }
            }

            return selectedQuadriTaskTypes;
        }

        /// <summary>
        /// Resolves the model a UI target belongs to: the target itself, the owner of a task
        /// definition or folder, or otherwise the active model. The result is null when the active
        /// model is not a QuadriModel.
        /// </summary>
        public static QuadriModel FindModelFromTarget(object target)
        {
            var quadriModel = target as QuadriModel;
            if (quadriModel == null)
            {
                if (target is QuadriTaskDefinition)
                {
                    quadriModel = (target as QuadriTaskDefinition).Model;
                }
                else if (target is QuadriTaskFolder)
                {
                    quadriModel = (target as QuadriTaskFolder).Model;
                }
                else
                {
                    quadriModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                }
            }
            return quadriModel;
        }

        /// <summary>
        /// Builds the project download folder as root, server GUID and job folder. For example,
        /// root "D:\\Dl\\", GUID "G" and job folder "J" give "D:\\Dl\\G\\J". Without a project,
        /// only the root is returned.
        /// </summary>
        internal static string FindQuadriDownloadFolder(ServerProject project)
        {
            var sFolder = FindQuadriDownloadFolderRoot();
            if (sFolder != null && project != null)
            {
                sFolder = string.Format("{0}{1}\\{2}", sFolder, project.ServerGuid, ServerWorksetHelper.JobFolderName);
            }
            return sFolder;
        }

        internal static string FindQuadriDownloadFolderRoot()
        {
            // The configured path is trimmed and always ends with a backslash: "D:\\Dl " becomes
            // "D:\\Dl\\", and an empty setting becomes "\\".
            string sFolder = NovapointConfiguration.DownloadFromServerCustomDownloadPath.Trim();
            if (!sFolder.EndsWith("\\"))
            {
                sFolder += "\\";
            }

            return sFolder;
        }

        internal static string EnsureDownloadFolder(string folder)
        {
            // Directory.CreateDirectory creates every missing parent level, so a deep download
            // path can be created in one call.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            return folder;
        }

        /// <summary>
        /// Replaces any model already held by serverProjectModel with a fresh workset. It removes
        /// and disposes the old model, writes a new model info file with the compiled stream
        /// version, loads it, and copies the server area of interest into it. The new model, or
        /// null, is stored back on serverProjectModel.
        /// </summary>
        internal static QuadriModel CreateDownloadedModel(ServerProjectModel serverProjectModel, CoordRefSystem coordRefSystem, string quadriFileName)
        {
            if (serverProjectModel == null)
            {
                return null;
            }

            // The file name gains the ".QuadriModel" extension, so "D:\\Jobs\\A" becomes
            // "D:\\Jobs\\A.QuadriModel".
            var quadriModelFileName = string.Format("{0}.QuadriModel", quadriFileName);

            var model = serverProjectModel.Model;
            if (model != null)
            {
                if (ApplicationBase.DataManager.Models.Contains(model))
                {
                    ApplicationBase.DataManager.Models.Remove(model);
                }
                model.Dispose();
                model = null;
            }

            // Create empty QuadriModelInfo
            using (QuadriModel.Info modelInfo = QuadriModel.Info.CreateNew(quadriModelFileName, QuadriModelCategory.Workset, ApplicationBase.ApplicationVersion, QuadriModel.CurrentModelVersion))
            {
                // Stamped with the compiled stream version, so IsInternalStreamVersionOK accepts
                // this file without an upgrade.
                modelInfo.InternalStreamVersion = QuadriModel.Info.GetCompiledInternalStreamVersion();
                modelInfo.Save();
            }

            // Load the new QuadriModel
            model = QuadriModel.CreateFromExisting(quadriModelFileName);
            if (model != null)
            {
                // Add AOI to new model
                if (serverProjectModel.TaskType.SelectionCrit.AreaOfInterest is Polygon2DListOfPoints aoi && aoi.PointList != null && aoi.PointList.Count >= 3)
                {
                    // Transform server AOI to project/local CRS
                    TransformAOI(ServerManagerFactory.Instance().getArchive().CRS, coordRefSystem, aoi);
                    var polygon = new Polygon2D();
                    polygon.AddRange(aoi.PointList.Select(gp => new Point2D(gp.X, gp.Y)));
                    model.Information.AreaOfInterest = polygon;
                }
            }

            serverProjectModel.Model = model;
            return model;
        }

        /// <summary>
        /// Projects each AOI point with the first operation found between the two coordinate
        /// systems. Z is passed as 0 and discarded. Nothing changes when no operation exists, the
        /// systems are equal, or there are no points.
        /// </summary>
        private static void TransformAOI(CoordRefSystem fromCRS, CoordRefSystem toCRS, Polygon2DListOfPoints aoi)
        {
            var operation = CoordinateOperationsManager.Instance().GetOperationsProjected(fromCRS.CoordSys, toCRS.CoordSys).FirstOrDefault();
            if (operation != null && fromCRS.CoordSys != toCRS.CoordSys && aoi != null && aoi.PointList != null)
            {
                foreach (var gp in aoi.PointList)
                {
                    double x = 0.0;
                    double y = 0.0;
                    double z = 0.0;
                    operation.Adapter.PerformCoordinateOperation(operation.FromEpsg, gp.X, gp.Y, 0, operation, out x, out y, out z);
                    gp.X = x;
                    gp.Y = y;
                }
            }
        }

        /// <summary>
        /// Returns the first name of the form "&lt;project name&gt;_&lt;i&gt;", for i from 1 to
        /// 9999, that has no existing folder under dirServerProject. The project name is shortened
        /// so the whole name fits WorkSetNameMaxLength. If every candidate exists, the last one
        /// tried, with suffix "_9999", is returned.
        /// </summary>
        internal static string GetSuggestedQuadriModelName(ServerProject serverProject, string dirServerProject)
        {
            var suggestedBaseName = "";
            for (int i = 1; i < 10000; i++)
            {
                var worksetName = serverProject.Name;

                var iLength = "_" + i;
                // Example: with the limit of 20, i = 1 gives suffix "_1" and room for 18
                // characters, and i = 10 leaves 17. A 27-character project name is cut to that
                // room.
                var basecLength = WorkSetNameMaxLength - iLength.Length;

                if (basecLength < worksetName.Length)
                {
                    worksetName = worksetName.Remove(basecLength);
                }

                suggestedBaseName = worksetName + "_" + i;
                if (!Directory.Exists(dirServerProject + "\\" + suggestedBaseName))
                {
                    break;
                }
            }

            return suggestedBaseName;
        }

        /// <summary>
        /// Only point-list polygons are converted, dropping any height. Any other polygon type
        /// yields an empty Polygon2D.
        /// </summary>
        internal static Polygon2D ConvertPolygon(QuadriBIMClientAPI.Model.Polygon2D polygonBim)
        {
            var polygon = new Polygon2D();
            if (polygonBim is Polygon2DListOfPoints)
            {
                foreach (var geoPoint in (polygonBim as Polygon2DListOfPoints).PointList)
                {
                    polygon.Add(new Point2D(geoPoint.X, geoPoint.Y));
                }
            }
            return polygon;
        }

        /// <summary>
        /// Copies X and Y of each point in order. An empty list gives an empty polygon.
        /// </summary>
        internal static Polygon2D ConvertPolygon(List<GeoPoint> geoPointList)
        {
            var polygon = new Polygon2D();

            foreach (var geoPoint in geoPointList)
            {
                polygon.Add(new Point2D(geoPoint.X, geoPoint.Y));
            }
            return polygon;
        }

        /// <summary>
        /// Recomputes InConflict for every temporary lock in the model. All flags are reset, then
        /// each unordered pair whose locks both have updateable features is compared once, and both
        /// locks of a conflicting pair are marked. With three locks, the pairs checked are (0,1),
        /// (0,2) and (1,2).
        /// </summary>
        internal static void UpdateLockConflictStatus(QuadriModel model)
        {
            List<TemporaryLockObject> lockObjects = FindLocksInModel(model);
            foreach (var lockObject in lockObjects)
            {
                lockObject.InConflict = false;
            }

            // Check for conflicting locks
            int start = 0;
            int calls = lockObjects.Count;
            foreach (var lockObject in lockObjects)
            {
                // Incremented before the inner loop, so the inner loop starts at the next lock and
                // no lock is compared with itself or with an earlier one.
                start++;
                if (lockObject.HasUpdateableFeatures)
                {
                    // Only check locks we may have created conflict with
                    for (int i = start; i < calls; i++)
                    {
                        TemporaryLockObject otherLockObject = lockObjects[i];
                        if (otherLockObject.HasUpdateableFeatures && lockObject.CheckIfInConflict(otherLockObject))
                        {
                            lockObject.InConflict = true;
                            otherLockObject.InConflict = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True as soon as one feature type in the lock is updateable. A lock with no feature types
        /// gives false.
        /// </summary>
        internal static bool HasUpdateableFeatures(LockWrapper lockWrapper)
        {
            bool temp = false;
            foreach (var lockTemp in lockWrapper.FeatureTypes)
            {
                if (lockTemp.Updateable)
                {
                    temp = true;
                    break;
                }
            }
            return temp;
        }

        /// <summary>
        /// Runs a default temporary-object query and keeps only the lock objects, in query order. A
        /// null model gives an empty list, not an exception.
        /// </summary>
        internal static List<TemporaryLockObject> FindLocksInModel(QuadriModel model)
        {
            var lockObjects = new List<TemporaryLockObject>();
            if (model == null)
            {
                return lockObjects;
            }

            TemporaryBaseObjectSet set = model.TemporaryObjects.RunTemporaryModelQuery(new TemporaryModelQuery());
            for (int i = set.Count, j = 0; j < i; j++)
            {
                TemporaryLockObject lockObject = set.GetItem(j) as TemporaryLockObject;
                if (lockObject != null)
                {
                    lockObjects.Add(lockObject);
                }
            }
            return lockObjects;
        }

        /// <summary>
        /// Probes whether the model's task locks can be taken. A failed TryLock writes a fatal
        /// user-log entry listing each conflicting lock and returns false. The finally block always
        /// calls Unlock, so a successful probe does not keep the locks.
        /// </summary>
        internal static bool CanTaskLockBeAcquired(QuadriModel quadriModel)
        {
            var log = Cyvovo.Core.Application.ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            try
            {
                TaskLock[] results;

                if (!quadriModel.TaskLocks.TryLock(out results))
                {
                    log.Fatal(
                        string.Format(
                            Resource1.TryLockFailedFeedbackText,
                            Environment.NewLine,
                            string.Join(
                                Environment.NewLine,
                                results.Select(
                                    item =>
                                    (object)quadriModel.TaskTree.TaskIndex.FindTaskDefinition(item.Guid) ??
                                    item.Guid))));
                    return false;
                }
            }
            finally
            {
                quadriModel.TaskLocks.Unlock();
            }

            return true;
        }

        /// <summary>
        /// Opens a 2D or 3D window through the registered create-window action and applies the
        /// named drawing rule if the new window is a GraphicalWindow. The window is found by
        /// listening to WindowsChanged during Execute, so only a window added synchronously inside
        /// Execute is returned; otherwise the result is null.
        /// </summary>
        internal static UiWindowBase OpenWindowWithTargetAndDrawingRules(object target, string drawingRuleName, WindowType windowType)
        {
            m_RecentlyCreatedWindow = null;
            // Cleared and subscribed before the action runs, so a window left from an earlier call
            // cannot be returned by mistake.
            Novapoint.Instance.UI.WindowManager.WindowsChanged += WindowManager_WindowsChanged;

            string windowActionGuid = "Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:Cyvovo.Novapoint.Core.UI.OSG.Window2D";
            DrawingRuleType type = DrawingRuleType.Window2D;

            if (WindowType.Window3D == windowType)
            {
                windowActionGuid = "Cyvovo.Novapoint.Core.UI.CreateWindowGroupAction:Cyvovo.Novapoint.Core.UI.OSG.Window3D";
                type = DrawingRuleType.Window3D;
            }

            var action = Cyvovo.Core.Application.ApplicationBase.Instance.ActionManager.Find(windowActionGuid);
            if (action != null)
            {
                action.Execute(target);
            }

            UiWindowBase ret = m_RecentlyCreatedWindow;

            if (ret != null)
            {
                // set drawing rule..
                var rule = NovapointConfiguration.FindDrawingRule(type, drawingRuleName);
                // An unknown rule name leaves the window's default drawing rule in place.
                if (rule != null)
                {
                    if (ret is GraphicalWindow)
                    {
                        ((GraphicalWindow)ret).CurrentDrawingRule = rule;
                    }
                }
            }

            // Unsubscribed so later window additions elsewhere do not overwrite the shared field.
            Novapoint.Instance.UI.WindowManager.WindowsChanged -= WindowManager_WindowsChanged;
            return ret;
        }

        private static void WindowManager_WindowsChanged(object sender, ObservableCollectionEventArgs<UiWindowBase> e)
        {
            // Only additions are recorded. When several windows are added, the last one wins.
            if (e.ChangeType == CollectionChangeType.Add)
            {
                m_RecentlyCreatedWindow = e.ChangedItem;
            }
        }
        
    }
}
