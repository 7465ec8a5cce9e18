/*
 * Provides the server-related menu actions and the predicates that enable them; each action's
 * attribute may name one of the Can... methods here as its third argument. Most actions resolve a
 * QuadriModel from the target or fall back to the active model. They hand the work to ServerUI,
 * Reserve, Share or a modal form, and pass any ServerAccessException to
 * ServerOperations.HandleServerAccessException. The static constructor hooks two QuadriModel
 * callbacks, so they are set by this class only once ServerActions is first used. The predicates
 * share private helpers that walk the task types ServerUI.ConvertToTaskTypeList extracts from the
 * target, where TaskTypeID above zero counts as shared and ReadOnly counts as not reserved.
 */
using System;
using System. Collections. Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using QuadriCompositeTaskDefinition = Cyvovo.Beldalio.Core.QuadriCompositeTaskDefinition;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// All members are static, so actions and predicates run without an instance and share only the
    /// loggers and flag held in the static fields.
    /// </summary>
    public class ServerActions
    {
        private static bool m_Initialized;
        /// <summary>
        /// Developer log for this class; user-facing messages go through an IUserLog instead.
        /// </summary>
        private static readonly ILog m_Log;
        private static readonly IUserLog m_UserLog;

        /// <summary>
        /// Runs once, on the first access to any ServerActions member, before that member executes.
        /// </summary>
        static ServerActions()
        {
            m_Initialized = false;
            // Inside the static constructor GetCurrentMethod().DeclaringType is ServerActions
            // itself, so both loggers carry this class's name.
            m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            // From here on, QuadriModel reports a missing type registry to
            // HandleServerTypeRegistryNeededCallback and asks ModelPreValidation, as a
            // Predicate<string>, about model file names.
            QuadriModel.ServerTypeRegistryNeededCallback = new TypeRegistryNeededDelegate(HandleServerTypeRegistryNeededCallback);
            QuadriModel.ModelPreValidationCallback = new Predicate<string>(ModelPreValidation);
            new Utilities();
        }

        /// <summary>
        /// Returns whether the missing type registry can now be supplied. Models not from the
        /// server give false, a successful server connect gives true, and after a failed connect
        /// the local callback is consulted only in developer mode.
        /// </summary>
        internal static bool HandleServerTypeRegistryNeededCallback(RequiredTypeRegistryArgs args)
        {
            if (args == null)
                throw new ArgumentNullException("args");

            var application = ApplicationBase.Instance;
            Form mainForm = application != null ? application.MainForm : null;

            // The login prompt belongs on the UI thread, so a call from another thread re-enters
            // this method synchronously through Invoke and returns the value captured by the
            // lambda; with no main form it simply continues on the calling thread.
            if (mainForm != null && mainForm.InvokeRequired)
            {
                m_Log.DebugFormat("HandleServerTypeRegistryNeededCallback: Invoking in main thread");
                var invokeResult = false;
                mainForm.Invoke(new MethodInvoker(() =>
                {
                    invokeResult = HandleServerTypeRegistryNeededCallback(args);
                }));
                return invokeResult;
            }

            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            var projectName = args.ProjectName;
            // The server check works on a file name built from the project name, e.g. project
            // "Road" is looked up as "Road.QuadriModel".
            var modelFileName = string.Format("{0}.QuadriModel", args.ProjectName);

            // Local models get no login attempt; false tells QuadriModel the registry was not
            // supplied here.
            if (!QuadriModel.IsFromServer(modelFileName))
            {
                m_Log.DebugFormat("Not from server return [{0}]", modelFileName);
                return false;
            }

            m_Log.Debug("It's a server model and the type registry is missing! Re-login will download the registry from the server.");
            // The user is told which catalogue ID is missing and how to fill the cache; the
            // developer log states that a re-login is about to be tried.
            userLog.Warn(string.Format("Feature Catalogue with ID {0} could not be found in the local cache", args.TypeRegistryId));
            userLog.Info("To update the local cache with the missing Feature Catalogue, sign in where this workset originates");

            bool loginCancelled;
            // QuadriDCMConnect may prompt on mainForm; loginCancelled is received but not read, so
            // a cancelled login follows the same path as a failed one.
            if (ServerUI.QuadriDCMConnect(projectName, mainForm, out loginCancelled))
            {
                m_Log.Info("Re-login OK");
                return true;
            }

            m_Log.Warn("Re-login failed!");
            // && short-circuits: unless ShowDeveloperInfo is set, the local callback is never
            // called and false is returned.
            return Cyvovo.Novapoint.Novapoint.ShowDeveloperInfo && QuadriModel.LocalTypeRegistryNeededCallback(args);
        }

        [ActionMethodAttribute("Log On", "Log On To Quadri DCM")]
        public static void LogOnEntity(object target)
        {
            try
            {
                if (target is ServerEntity)
                {
                    // Targets of any other type fall through the is-check and nothing happens.
                    var entity = target as ServerEntity;
                    DialogResult result = entity.LogOn(true, true);
                    // The error box is shown only when the user did not cancel the log-on dialog
                    // and the entity still reports no connection afterwards.
                    if (result != DialogResult.Cancel && !entity.IsConnected)
                    {
                        m_Log.Error("Could not connect to server '" + entity.ServerName + "'.");
                        MessageBox.Show(string.Format(ResourceDialogStrings.CouldNotConnectToServer, entity.ServerName), ResourceDialogStrings.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            catch (ServerAccessException ex)
            {
                // HandleServerAccessException reports whether it dealt with the error; an
                // unhandled one is rethrown with bare throw so its original stack is kept.
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Log Off", "Log Off Quadri DCM")]
        public static void LogOffEntity(object target)
        {
            try
            {
                if (target is ServerEntity)
                {
                    var entity = target as ServerEntity;
                    // Logging off happens only after Yes in the confirmation, whose text is
                    // formatted with the entity's name.
                    if (MessageBox.Show(string.Format(Resource1.ServerConnectionLogOffMessage, entity.Name), Resource1.ServerConnectionLogOffTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        entity.LogOff();
                    }
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Remove", "Remove Quadri DCM Connection")]
        public static void RemoveEntity(object target)
        {
            if (target is ServerEntity)
            {
                var entity = target as ServerEntity;
                if (MessageBox.Show(string.Format(Resource1.ServerConnectionRemoveMessage, entity.Name), Resource1.ServerConnectionRemoveTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Deleting the entity's connection file and then reloading
                    // ServerModelManager's entities is how the connection disappears from the
                    // list; File.Delete does not fail when the file is already gone, and nothing
                    // here catches its other exceptions.
                    File.Delete(entity.ServerFileName);
                    ServerModelManager.Instance.LoadServerEntities();
                }

                // Runs whether or not the user confirmed: when the active form is an
                // AddQuadriCloudProject its explorer is rebuilt from the reloaded entities, and
                // for any other form the as-cast gives null and nothing is done.
                var addProjectForm = Form.ActiveForm as AddQuadriCloudProject;
                if (addProjectForm != null)
                {
                    addProjectForm.InitExplorer();
                }
            }
        }

        [ActionMethodAttribute("Add...", "Add Brimeto Quadri Connection")]
        public static void AddEntity(object target)
        {
            if (target is ServerEntity)
            {
                // The target only needs to be a ServerEntity; the entity itself is not passed to
                // the form.
                var fm = new AddEntityForm();
                fm.ShowDialog();
            }
        }

        [ActionMethodAttribute("EditServerProject...", "Edit Brimeto Quadri Connection")]
        public static void EditEntity(object target)
        {
            var entity = target as ServerEntity;
            if (entity != null)
            {
                try
                {
                    // Any exception from building or showing the form is caught below, logged, and
                    // reported to the user log at Fatal level with the connection file name; it is
                    // not rethrown.
                    var fm = new EditEntityForm(entity);
                    fm.ShowDialog();
                }
                catch (Exception ex)
                {
                    m_Log.Error("Exception when trying to open EditEntityForm", ex);
                    IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
                    var message = new StringBuilder();
                    message.AppendLine(Resource1.Failed_to_Edit_Connection_File + " " + entity.ServerFileName);
                    userLog.Fatal(message.ToString());
                }
            }
        }

        [ActionMethodAttribute(" Debug: Open Connections File")]
        public static void DebugOpenEntityFile(object target)
        {
            var entity = target as ServerEntity;
            if (entity != null)
            {
                // Process.Start on a plain file path opens it with the program the shell
                // associates with that file type.
                System.Diagnostics.Process.Start(entity.ServerFileName);
            }
        }

        [ActionMethodAttribute("Delete local version...",
                              "You should only delete the local version of this project if you don't plan to work on this project anymore in the foreseeable future",
                              "CanDeleteActiveWorkset")]
        public static void DeleteWorkset(object target)
        {
            try
            {
                // A QuadriModel target is used directly; any other target, including null, falls
                // back to the active model, and with neither nothing happens.
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    ServerUI.DeleteWorkset(model);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute(" Debug: Disconnect Workset and Convert To Local",
                              "Converts workset to a local model and removes all ties to server.\nRead-only is reset for all tasks and objects.",
                              "CanDeleteActiveWorkset")]
        public static void DebugDisconnectWorkset(object target)
        {
            try
            {
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    ServerUI.DebugDisconnectWorkset(model);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Delete active Quadri DCM Connection...", "Delete Quadri DCM Connection", "CanDeleteActiveWorkset")]
        public static void DeleteActiveWorkset()
        {
            try
            {
                // Unlike DeleteWorkset this takes no target and works only on the active model,
                // and only if that is a QuadriModel.
                var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                if (model != null)
                {
                    ServerUI.DeleteWorkset(model);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Remove Quadri DCM workset...", "", "CanRemoveWorksets")]
        public static void RemoveWorksets()
        {
            // The form is created on every call but shown only when the remember-later date is
            // more than 30 days old.
            var fm = new RemoveServerWorksetForm();
            DateTime rememberLaterDate = RemoveServerWorksetForm.CurrentRememberLaterDate();
            // Example: a remember-later date 19 days in the past gives a show-again date 11 days
            // ahead, so the dialog is skipped and about 11 days are logged.
            DateTime showAgainDate = rememberLaterDate.AddDays(30d);

            if (showAgainDate < DateTime.Now.ToUniversalTime())
            {
                fm.ShowDialog();
                return;
            }

            var timeLeft = new TimeSpan(showAgainDate.Ticks - DateTime.Now.Ticks);
            m_Log.DebugFormat("It's {0} days until remove workset dialog is shown again.", timeLeft.Days);
        }

        public static bool CanRemoveWorksets()
        {
            if (!ApplicationBase.AccessManager.IsLicensed)
                return false;

            return true;
        }

        [ActionMethodAttribute("Refresh reservation status", "Refresh reservation status", "CanRefreshLockedBy")]
        public static void RefreshLockedBy(object target)
        {
            // The wait cursor is reset in finally, so it is restored after the early return and
            // after any exception from the refresh.
            Cyvovo.Novapoint.Novapoint.Instance.UI.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    ServerUI.RefreshReservationStatus(model, null);
                    return;
                }

                // Reached only when neither the target nor the active model is a QuadriModel.
                MessageBox.Show(Resource1.ServerActions_No_active_Quadri_Model, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cyvovo.Novapoint.Novapoint.Instance.UI.MainForm.Cursor = Cursors.Default;
            }
        }

        [ActionMethodAttribute("Reserve", "Reserve", "CanReserve")]
        public static void ReserveAction(object target)
        {
            try
            {
                // The second argument true is what separates this from
                // ReserveSelectedItemsOnlyAction, which passes false; this action also logs the
                // exception before handing it on.
                Reserve.RunReserve(target, true);
            }
            catch (ServerAccessException ex)
            {
                m_Log.Error("Got a ServerAccessException in ReserveAction", ex);
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Release", "Release", "CanRelease")]
        public static void ReleaseAction(object target)
        {
            try
            {
                // Mirrors ReserveAction: true here, false in ReleaseSelectedItemsOnlyAction.
                Reserve.RunRelease(target, true);
            }
            catch (ServerAccessException ex)
            {
                m_Log.Error("Got a ServerAccessException in ReleaseAction", ex);
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Reserve selected item(s) only", "Reserve selected items only", "CanReserveSelectedItemsOnly")]
        public static void ReserveSelectedItemsOnlyAction(object target)
        {
            try
            {
                Reserve.RunReserve(target, false);
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Release selected item(s) only", "Release selected items only", "CanReleaseSelectedItemsOnly")]
        public static void ReleaseSelectedItemsOnlyAction(object target)
        {
            try
            {
                Reserve.RunRelease(target, false);
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("QuadriDCMReceive", "QuadriDCMReceive", "CanReceive")]
        public static void QuadriDCMReceiveActionWithPreview(object target)
        {
            try
            {
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    // Both receive actions share one label and one predicate; they differ only in
                    // the preview flag passed to QuadriDCMReceive.
                    ServerUI.QuadriDCMReceive(model, true);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("QuadriDCMReceive", "QuadriDCMReceive", "CanReceive")]
        public static void QuadriDCMReceiveActionWithoutPreview(object target)
        {
            try
            {
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    ServerUI.QuadriDCMReceive(model, false);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Open Workset", "Display the Open Workset UI", "CanOpenServerWorkset")]
        public static void OpenServerWorkset()
        {
            try
            {
                ServerUI.OpenServerWorkset();
            }
            catch (ServerAccessException ex)
            {
                // Unlike most actions here, the result is ignored, so an exception the handler
                // cannot deal with is swallowed rather than rethrown.
                ServerOperations.HandleServerAccessException(ex);
            }
        }

        public static bool CanOpenServerWorkset()
        {
            // Reads ToolManager through ApplicationBase.Instance, whereas
            // IsComprehensiveToolActive goes through the Novapoint instance.
            if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool != null)
                return false;

            if (!ApplicationBase.AccessManager.IsLicensed)
                return false;

            return true;
        }

        [ActionMethodAttribute("Add Quadri DCM TaskType", "Add Quadri DCM TaskType", "CanOpenQuadriDCMProject")]
        public static void AddQuadriDCMProject(object target)
        {
            // The target is ignored; the join form is opened the same way as from the context-menu
            // variant below, whose attribute names no predicate.
            OpenJoinDialog();
        }

        public static bool CanOpenQuadriDCMProject()
        {
            if (ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool != null)
                return false;

            if (!ApplicationBase.AccessManager.IsLicensed)
                return false;

            return true;
        }

        [ActionMethodAttribute("Add Quadri DCM TaskType", "Add Quadri DCM TaskType")]
        public static void AddQuadriDCMProjectContextMenu(object target)
        {
            OpenJoinDialog();
        }

        [ActionMethodAttribute("Log off", "Log off the server", "CanLogOffServer")]
        public static void LogOffServer(object target)
        {
            try
            {
                var serverModel = target as ServerModel;
                if (serverModel != null)
                {
                    // Only ServerModel targets are logged off, through the shared
                    // ServerModelManager instance.
                    ServerUI.LogOffFromServer(ServerModelManager.Instance, serverModel);
                }
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Modify", "Modify the server properties")]
        public static void ModifyServer(object target)
        {
            try
            {
                var message = "Trying to modify: ";
                var serverModel = target as ServerModel;
                if (serverModel != null)
                    message += serverModel.ServerName;
                else
                    message += "<Not Given>";

                MessageBox.Show(message);
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute("Remove", "Remove the server from the list")]
        public static void RemoveServer(object target)
        {
            try
            {
                var message = "Trying to remove: ";
                var serverModel = target as ServerModel;
                if (serverModel != null)
                    message += serverModel.ServerName;
                else
                    message += "<Not Given>";

                MessageBox.Show(message);
            }
            catch (ServerAccessException ex)
            {
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    throw;
                }
            }
        }

        [ActionMethodAttribute(" Debug: Check for local changes to read-only objects")]
        public static void DebugCheckForLocalChangesToReadOnlyObjects(object target)
        {
            Cyvovo.Novapoint.Novapoint.Instance.UI.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                QuadriModel model = GetQuadriModel(target);
                if (model != null)
                {
                    // A detected change is reported to the user log at Fatal level with the
                    // model's name; otherwise a message box says nothing was modified, and the
                    // cursor is restored in finally either way.
                    if (Utilities.ChangesToReadOnlyObjects(model))
                    {
                        var message = string.Format(Resource1.MsgReadonlyFeaturesAreUpdated, model.Name);
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType).Fatal(message);
                        return;
                    }

                    MessageBox.Show("There are no modifications of readonly objects", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                MessageBox.Show(Resource1.ServerActions_No_active_Quadri_Model, System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Cyvovo.Novapoint.Novapoint.Instance.UI.MainForm.Cursor = Cursors.Default;
            }
        }

        [ActionMethodAttribute("ShareSelected", "ShareSelected", "CanShareSelected")]
        public static void ShareSelectedAction(object target)
        {
            // The two share actions differ only in whether reservations are released after
            // sharing; both use CanShareSelected.
            var releaseReservations = false;
            ShareSelected(target, releaseReservations);
        }

        [ActionMethodAttribute("ShareAndReleaseSelected", "ShareAndReleaseSelected", "CanShareSelected")]
        public static void ShareAndReleaseSelectedAction(object target)
        {
            var releaseReservations = true;
            ShareSelected(target, releaseReservations);
        }

        public static bool CanDoServerDefault()
        {
            if (!m_Initialized)
            {
                m_Initialized = true;
            }

            return !IsComprehensiveToolActive();
        }

        public static bool CanReserve(object target)
        {
            // The checks run left to right and stop at the first false, so the task list is only
            // converted once the target is known to belong to the active server model. Example:
            // one shared ReadOnly task under a folder that allows reserving passes, while the same
            // task without ReadOnly fails IsAnyTaskNotReserved.
            return !IsComprehensiveToolActive()
                && IsFromActiveModel(target)
                && IsFromServer(target)
                && AnySharedTasksSelected(target)
                && IsAnyTaskNotReserved(target)
                && CheckReservePermission(target)
                && !QuadriModel.ReadOnly;
        }

        private static bool CheckReservePermission(object target)
        {
            // All over an empty list is true, so a target that yields no task types passes this
            // check.
            return ServerUI.ConvertToTaskTypeList(target, false).All(CheckReservePermission);
        }

        private static bool CheckReservePermission(QuadriTaskType taskType)
        {
            // A task type without a parent folder may always be reserved; otherwise the folder
            // decides, given the type tag for task definitions and null for every other kind.
            if (taskType.ParentFolder == null)
                return true;

            var taskDefinition = taskType as QuadriTaskDefinition;
            return taskType.ParentFolder.IsChildAllowTo(taskDefinition != null ? taskDefinition.TaskTypeTag : null, ChildPermission.Reserve);
        }

        public static bool CanRelease(object target)
        {
            // Same chain as CanReserve, but it needs a shared task that is reserved (not ReadOnly)
            // and does not look at QuadriModel.ReadOnly.
            return !IsComprehensiveToolActive()
                && IsFromActiveModel(target)
                && IsFromServer(target)
                && AnySharedTasksSelected(target)
                && IsAnyTaskReserved(target)
                && CheckReservePermission(target);
        }

        public static bool CanReserveSelectedItemsOnly(object target)
        {
            // The selected-items-only variants look at folders and composite definitions as
            // selected (false to ConvertToTaskTypeList), and every selected folder must allow its
            // children to be reserved individually.
            return !IsComprehensiveToolActive()
                && IsFromActiveModel(target)
                && IsFromServer(target)
                && AnySharedNotReservedFoldersSelected(target)
                && AllFoldersAllowsIndividualReservations(target)
                && CheckReservePermission(target)
                && !QuadriModel.ReadOnly;
        }

        public static bool CanReleaseSelectedItemsOnly(object target)
        {
            return !IsComprehensiveToolActive()
                && IsFromActiveModel(target)
                && IsFromServer(target)
                && AnySharedReservedFoldersSelected(target)
                && AllFoldersAllowsIndividualReservations(target)
                && CheckReservePermission(target);
        }

        public static bool CanReceive(object target)
        {
            // A null target means the active model, so the action can be enabled without a
            // selection.
            if (target == null)
                target = ApplicationBase.DataManager.ActiveModel;

            return !IsComprehensiveToolActive() && IsFromActiveModel(target) && IsFromServer(target) && IsLoggedInIfRequired();
        }

        public static bool CanRefreshLockedBy(object target)
        {
            return !IsComprehensiveToolActive() && IsFromActiveModel(target) && IsFromServer(target) && !QuadriModel.ReadOnly;
        }

        public static bool CanShowWhatsNewOnServer(object target)
        {
            return !IsComprehensiveToolActive() && IsFromActiveModel(target) && IsFromServer(target);
        }

        public static bool CanDeleteActiveWorkset(object target)
        {
            // Without an IsFromActiveModel check, any server model target qualifies; a null or
            // non-model target is resolved to the active model by GetQuadriModel.
            return !IsComprehensiveToolActive() && IsFromServer(target) && !QuadriModel.ReadOnly;
        }

        public static bool CanOpenFromServer(object target)
        {
            return !IsComprehensiveToolActive();
        }

        public static bool CanShare(object target)
        {
            // Like CanReceive, a null target stands for the active model; sharing also needs
            // pending data and QuadriModel.ReadOnly to be false.
            if (target == null)
                target = ApplicationBase.DataManager.ActiveModel;

            return !IsComprehensiveToolActive() && IsFromActiveModel(target) && IsFromServer(target) && HasDataToShare(target) && !QuadriModel.ReadOnly;
        }

        public static bool CanLogOnServer(object target)
        {
            // Targets that are not a ServerModel give false here and in CanLogOffServer, so
            // neither is enabled for them.
            var serverModel = target as ServerModel;
            if (serverModel == null)
                return false;

            return !serverModel.IsLoggedOn;
        }

        public static bool CanLogOffServer(object target)
        {
            var serverModel = target as ServerModel;
            if (serverModel == null)
                return false;

            return serverModel.IsLoggedOn;
        }

        public static bool CanShareSelected(object target)
        {
            // Unlike CanShare, a null target is rejected rather than replaced by the active model.
            if (target == null)
                return false;

            if (IsComprehensiveToolActive())
                return false;

            if (!IsFromActiveModel(target))
                return false;

            if (!IsFromServer(target))
                return false;

            if (QuadriModel.ReadOnly)
                return false;

            var taskTypesList = ServerUI.ConvertToTaskTypeList(target, false);

            // One read-only task type in the selection is enough to disable sharing.
            if (taskTypesList.Any(t => t.ReadOnly))
                return false;

            // Enabled as soon as one task type reports changes; an empty list, or one with no
            // changes, gives false.
            foreach (var taskType in taskTypesList)
            {
                if (Utilities.TaskTypeHasChanges(taskType))
                    return true;
            }

            return false;
        }

        private static bool ModelPreValidation(string quadriModelFilename)
        {
            // A model file passes only if TransactionControl lets the workset open and its
            // internal stream version is accepted; && skips the version check when the first test
            // fails.
            return new TransactionControl(quadriModelFilename).CanOpenWorkset() && ServerUI.IsInternalStreamVersionOK(quadriModelFilename);
        }

        private static QuadriModel GetQuadriModel(object target)
        {
            // A QuadriModel target wins; tasks, folders, lists and null all yield the active model
            // if that is a QuadriModel, and otherwise null.
            return target as QuadriModel ?? ApplicationBase.DataManager.ActiveModel as QuadriModel;
        }

        private static bool IsComprehensiveToolActive()
        {
            return Cyvovo.Novapoint.Novapoint.Instance.ToolManager.ActiveComprehensiveTool != null;
        }

        private static bool IsAnyTaskReserved(object target)
        {
            // The true argument is used by the three task-level helpers, the folder helpers pass
            // false; a shared task type without ReadOnly counts as reserved, and the first match
            // ends the loop.
            foreach (var taskType in ServerUI.ConvertToTaskTypeList(target, true))
            {
                if (taskType.TaskTypeID > 0 && !taskType.ReadOnly)
                    return true;
            }

            return false;
        }

        private static bool IsAnyTaskNotReserved(object target)
        {
            foreach (var taskType in ServerUI.ConvertToTaskTypeList(target, true))
            {
                // The inverse test: a shared task type that is ReadOnly counts as not yet
                // reserved.
                if (taskType.TaskTypeID > 0 && taskType.ReadOnly)
                    return true;
            }

            return false;
        }

        private static bool AnySharedTasksSelected(object target)
        {
            foreach (var taskType in ServerUI.ConvertToTaskTypeList(target, true))
            {
                // TaskTypeID above zero is the only test for shared here; zero or negative IDs are
                // skipped.
                if (taskType.TaskTypeID > 0)
                    return true;
            }

            return false;
        }

        private static bool AnySharedNotReservedFoldersSelected(object target)
        {
            foreach (var taskType in ServerUI.ConvertToTaskTypeList(target, false))
            {
                if (taskType.TaskTypeID > 0 && taskType.ReadOnly)
                {
                    // Only composite task definitions and task folders count, and they must be
                    // shared and ReadOnly; plain task definitions in the selection are ignored.
                    if (taskType is QuadriCompositeTaskDefinition || taskType is QuadriTaskFolder)
                        return true;
                }
            }

            return false;
        }

        private static bool AnySharedReservedFoldersSelected(object target)
        {
            foreach (var taskType in ServerUI.ConvertToTaskTypeList(target, false))
            {
                // Same filter as above, but the folder must not be ReadOnly.
                if (taskType.TaskTypeID > 0 && !taskType.ReadOnly)
                {
                    if (taskType is QuadriCompositeTaskDefinition || taskType is QuadriTaskFolder)
                        return true;
                }
            }

            return false;
        }

        private static bool IsFromActiveModel(object target)
        {
            // A List<object> target, a multi-selection, passes only when every item belongs to the
            // active model; an empty list passes because All over none is true.
            var targets = target as List<object>;
            if (targets == null)
                return IsObjectFromActiveModel(target);

            return targets.All(IsObjectFromActiveModel);
        }

        private static bool IsObjectFromActiveModel(object target)
        {
            QuadriModel model = null;

            // Only models, task definitions and task folders resolve to a model; any other target
            // leaves model null.
            if (target is QuadriModel)
                model = target as QuadriModel;
            else if (target is QuadriTaskDefinition)
                model = (target as QuadriTaskDefinition).Model;
            else if (target is QuadriTaskFolder)
                model = (target as QuadriTaskFolder).Model;

            // Casting to object forces a reference comparison; a null model therefore matches only
            // when there is no active model.
            return (object)model == (object)ApplicationBase.DataManager.ActiveModel;
        }

        private static bool IsFromServer(object target)
        {
            // For a task or list target this checks the active model, not the model the selected
            // items belong to.
            QuadriModel model = GetQuadriModel(target);
            return model != null && model.IsFromServer();
        }

        private static bool HasDataToShare(object target)
        {
            QuadriModel model = GetQuadriModel(target);
            if (model == null)
                return false;

            return model.HasDataToShare;
        }

        private static bool IsShareSelectedTasksSupport(object target, out bool loginCancelled)
        {
            // Set first so the out parameter is assigned on every return path.
            loginCancelled = false;

            // Support is assumed whenever it cannot be determined: no model, no connection after a
            // connect attempt, or no instance info all give true.
            QuadriModel model = GetQuadriModel(target);
            if (model == null)
                return true;

            var quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);

            // A connect, which may prompt and set loginCancelled, is tried only when the workset's
            // server is not already connected.
            if (ServerManagerFactory.Instance().isConnected(Utilities.getWorksetProperties(model)) || ServerUI.QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                QuadriInstanceInfo instanceInfo = ServerManagerFactory.Instance().getQuadriInstanceInfo();
                if (instanceInfo == null)
                    return true;

                // The only path that returns false: a connected server whose instance info reports
                // no support for sharing selected tasks.
                return instanceInfo.ShareSelectedTasksSupport;
            }

            return true;
        }

        private static bool AllFoldersAllowsIndividualReservations(object target)
        {
            var taskList = ServerUI.ConvertToTaskTypeList(target, false);
            m_Log.DebugFormat("AllFoldersAllowsIndividualReservations [taskList.Count:{0}, ITaskFolder count:{1}", taskList.Count, taskList.OfType<ITaskFolder>().Count());

            // Only ITaskFolder items are checked, each with a null tag; a selection without
            // folders passes because All over none is true.
            return taskList.OfType<ITaskFolder>().All(t => t.IsChildAllowTo(null, ChildPermission.Reserve));
        }

        private static void ShareSelected(object target, bool releaseReservations)
        {
            var taskTypesList = ServerUI.ConvertToTaskTypeList(target, false);

            // An empty selection returns before any server contact or dialog.
            if (taskTypesList.Count == 0)
                return;

            bool loginCancelled;
            if (!IsShareSelectedTasksSupport(target, out loginCancelled))
            {
                // A cancelled login ends quietly; otherwise the user is warned that the server
                // does not support sharing selected tasks.
                if (loginCancelled)
                    return;

                VnMessageBox.Show(Cyvovo.Novapoint.Novapoint.Instance.MainForm, Resource1.SelectTasksToShare_Error_NotSupportedByServer, Resource1.ShareSelectedTitle, MessageBoxButtons.OK, VnMessageBoxIcon.Warning);
                m_Log.Debug("Return after getting false from IsShareSelectedTasksSupport(target)");
                return;
            }

            QuadriModel model = ServerUI.FindModelFromTarget(target);

            if (model == null)
            {
                m_Log.Debug("Could not find Quadri model from target.");
            }

            // The modal dialog does the actual sharing with the chosen reservation mode; a missing
            // model is only logged beforehand.
            var dialog = new SelectTasksToShareDialog.ShareSelectedTasksDialog(model, taskTypesList, releaseReservations);
            dialog.ShowDialog();
        }

        [ActionMethodAttribute("ShareSelectedSilentlyAction",
                              "ShareSelectedSilentlyAction",
                              "CanShareSelected")]
        public static void ShareSelectedSilentlyAction(object target)
        {
            var releaseReservations = false;
            var description = string.Empty;

            var targets = target as List<object>;

            if (targets != null)
            {
                // A multi-selection may carry a share description as its last element, e.g. [task,
                // task, "note"] gives description "note"; otherwise it stays empty, and the string
                // stays inside target either way.
                if (targets.Count >= 1 && targets[targets.Count - 1] is string)
                    description = (string)targets[targets.Count - 1];
            }

            ShareSelectedSilently(target, description, releaseReservations);
        }

        private static void ShareSelectedSilently(object target, string description, bool releaseReservations)
        {
            // The silent variant shows no dialogs: an unsupported server or cancelled login just
            // returns, and errors go only to the log.
            var taskTypesList = ServerUI.ConvertToTaskTypeList(target, false);

            // An empty selection is not an early exit here; it is passed to Share.Run as
            // noTasksSelected with itemsToShare left null.
            bool noTasksSelected = (taskTypesList.Count == 0);

            if (!IsShareSelectedTasksSupport(target, out var loginCancelled))
            {
                if (loginCancelled)
                    return;
                else
                {
                    m_Log.Debug("Return after getting false from IsShareSelectedTasksSupport(target)");
                    return;
                }
            }

            QuadriModel model = ServerUI.FindModelFromTarget(target);

            if (model == null)
            {
                m_Log.Debug("Could not find Quadri model from target.");
            }

            var quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(model);

            // Both maps are keyed by task type ID, each value a set of integer IDs; they start
            // empty so the ref calls below always receive an instance.
            Dictionary<int, HashSet<int>> TaskTypeIdAffectedEntities;
            Dictionary<int, HashSet<int>> TaskTypeIdModifiedEntities;

            TaskTypeIdAffectedEntities = new Dictionary<int, HashSet<int>>();
            TaskTypeIdModifiedEntities = new Dictionary<int, HashSet<int>>();

            List<int> taskIds = new List<int>();

            foreach (var task in taskTypesList)
            {
                taskIds.Add(task.TaskTypeID);
            }

            ItemsToShare itemsToShare;

            itemsToShare = null;

            if (taskTypesList != null && taskTypesList.Count > 0)
            {
                var wsProperties = Utilities.getWorksetProperties(model);
                // Both maps are passed by ref to the download, which may fill or replace them
                // before getShareDependencies reads them.
                ServerManagerFactory.Instance().downloadResultObjectsToTaskTypes(quadriModelName, wsProperties, ref TaskTypeIdAffectedEntities, ref TaskTypeIdModifiedEntities);

                // The selected task type IDs, the task manager of the model's task tree and the
                // two maps together determine what Share.Run will send.
                itemsToShare = ServerManagerFactory.Instance().getShareDependencies(quadriModelName, model.TaskTree.TaskManagerPtr, taskIds, TaskTypeIdAffectedEntities, TaskTypeIdModifiedEntities);
            }


            try
            {
                // A false result is only logged; the locally-changed flag is refreshed either way,
                // but not when Share.Run throws.
                if (!Share.Run(model, releaseReservations, noTasksSelected, itemsToShare, description))
                {
                    m_Log.Error("Share failed");
                }
                ServerUI.RefreshLocallyChangedFlag(model);
            }
            catch (ServerAccessException ex)
            {
                m_Log.Error("Exception while running share silently!", ex);

                // Unlike the menu actions, an unhandled ServerAccessException is logged and not
                // rethrown, so a silent share never passes it to its caller.
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    m_Log.Error("Cannot handle the server exception", ex);
                }
            }
        }

        [ActionMethodAttribute("ReceiveSilentlyAction",
                       "ReceiveSilentlyAction",
                       "CanReceive")]
        public static void ReceiveSilentlyAction(object target)
        {
            ReceiveSilently(target);
        }

        private static void ReceiveSilently(object target)
        {
            // Receives without preview; a missing model is only logged before QuadriDCMReceive is
            // called with it.
            QuadriModel model = ServerUI.FindModelFromTarget(target);

            if (model == null)
            {
                m_Log.Debug("Could not find Quadri model from target.");
            }
            try
            {
                ServerUI.QuadriDCMReceive(model, false);
            }
            catch (ServerAccessException ex)
            {
                m_Log.Error("Exception while running receive silently!", ex);

                // As in ShareSelectedSilently, an exception the handler cannot deal with is
                // logged, not rethrown.
                if (!ServerOperations.HandleServerAccessException(ex))
                {
                    m_Log.Error("Cannot handle the server exception", ex);
                }
            }


        }

        private static bool IsLoggedInIfRequired()
        {
            // A sign-in is required only when the running product's name equals this string; every
            // other product passes.
            if (System.Windows.Forms.Application.ProductName == "QuadriViewer")
            {
                return Cyvovo.Core.Application.ApplicationBase.AccessManager.IsSignedIn;
            }

            return true;
        }

        private static void OpenJoinDialog()
        {
            var fm = new JoinProjectForm();
            // The join form takes its StartPosition from the main form's setting before it is
            // shown modally.
            fm.StartPosition = ApplicationBase.Instance.MainForm.StartPosition;
            fm.ShowDialog();
        }
    }
}
