/*
 * Runs the application's startup and its run-time wiring on top of ApplicationBase. The
 * constructor hooks crash handling, a message filter and data-manager events. OnInitConfiguration,
 * the create overrides and OnStart then build the configuration, services, model-library setup,
 * licensing or sign-in and analytics in a fixed order. A background task loads the feature catalog
 * while startup continues, and the main form's Shown handler waits for it. When the current binder
 * or its active model changes, model listeners move to the active model, and the status bar
 * counters, unit system, default foot type and title are refreshed.
 */
#region

using System;
using UnitTransformationWrapper = Cyvovo.Core.UnitTransformationWrapper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using log4net;
using log4net.Appender;
using Cyvovo.Core;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.Settings;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.DivElements;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Forms;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.Utils;
using Cyvovo.Novapoint.AccessReporter;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Forms.ErrorReport;
using Cyvovo.Beldalio.Extensions.BrimetoConnect;
using Cyvovo.Beldalio.Forms.ErrorReport;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Toolkits;
using AppSettings = System.Configuration.ConfigurationManager;
using Resources = Cyvovo.Novapoint.Properties.Resources;
using Binder = Cyvovo.Novapoint.Core.Binder;
using UnitConfiguration = Cyvovo.Core.UnitConfiguration;
using NovapointSupportFlags = Cyvovo.Beldalio.Forms.BeldalioSupportFlags;
using QuadriModelFactory = Cyvovo.Beldalio.Core.QuadriModelFactory;

#endregion

namespace Cyvovo.Novapoint
{
    public abstract class Novapoint : ApplicationBase
    {
        #region Private member

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Registry path under the current user's hive, read by GetEnvironmentFromRegistry and
        /// GetCurrentConfig. It is built when the type's static fields are initialized, so that
        /// initialization runs GetNpAcadVersion. That call may start the configuration switcher
        /// process and wait for it to exit. When the switcher is missing, the version segment of
        /// the path is "0.0".
        /// </summary>
        internal static readonly string KernelServicesKey = $@"Software\Brimeto\Novapoint\{GetNpAcadVersion()}\NP_Acad\Kernel Services";
        /// <summary>
        /// Set in OnCreateUserInterfaceDriver; stays null when the main form is not a
        /// QuadriForWindowsForm.
        /// </summary>
        private DivElementsDriver m_Driver = null;
        /// <summary>
        /// These three are created lazily by the Default*Support properties and the same instance
        /// is reused on every later call.
        /// </summary>
        private Actions.NovapointDeleteSupport m_DeleteSupport;
        private Actions.NovapointUndoSupport m_UndoSupport;
        private ISelectItemSupport m_SelectItemSupport;
        /// <summary>
        /// Feature-catalog load started in OnStart unless the command line skips it.
        /// MainFormOnShown waits on it; it stays null when skipped.
        /// </summary>
        private Task _initializeNVDBThread;

        #endregion

        #region Public enumerations

        public enum ApplicationType
        {
            Server = 0,
            StandAlone = 1
        };

        #endregion

        #region Protected methods (Constructors/destructors)

        /// <summary>
        /// Wires process-wide hooks first: unhandled UI-thread exceptions go to
        /// Application_ThreadException, and a message filter is added. Setting
        /// ApplicationBase.m_Application to this makes the static Instance property resolve to this
        /// object, which the handlers below read.
        /// </summary>
        protected Novapoint()
        {
            Application.ThreadException += Application_ThreadException;
            RegisterMessageFilter();

            ApplicationBase.m_Application = this;
            // Closing the main form turns off the model library's logging.
            MainForm.FormClosed += ApplicationFormFormClosed;

            DataManager.CurrentModelSetChanged += DataManagerCurrentModelSetChanged;
            DataManager.ExternalUpdateStarting += DataManagerExternalUpdateStarting;

            UpdateTitle();
        }

        /// <summary>
        /// BeginInvoke only queues ExternalUpdateMarquee on the UI thread and returns, so the
        /// thread raising the event is not held up.
        /// </summary>
        private void DataManagerExternalUpdateStarting(object sender, EventArgs e)
        {
            // We cannot just start a worker thread on sending action from ServerUpdate thread.
            // Wait for UI thread to start worker
            MainForm.BeginInvoke(new Action(ExternalUpdateMarquee));
        }


        /// <summary>
        /// Runs each time the ribbon backstage opens. The path-length warning can therefore
        /// reappear on every opening until the user suppresses it or the path is shortened.
        /// </summary>
        private void Driver_BackstageShowing(object sender, BackstageShowingEventArgs e)
        {
            CheckWorksetFolderPathLength();
        }

        /// <summary>
        /// Warn the user when the download folder path is longer than the configured warning length
        /// </summary>
        public void CheckWorksetFolderPathLength()
        {
            int warningLength = NovapointConfiguration.DownloadFromServerDefaultDownloadPathWarnLength;
            int pathLength = NovapointConfiguration.DownloadFromServerCustomDownloadPath.Length;
            string downloadFolderName = NovapointConfiguration.DownloadFromServerCustomDownloadPath;
            // The message is formatted even when no dialog follows; the path goes in first and the
            // limit second.
            string msg = string.Format(Resources.FolderLengthTooLongMsg, downloadFolderName, warningLength);

            // The dialog appears only when all three conditions hold: the user has not chosen to
            // hide it, the path did not come from the registry, and the path is strictly longer
            // than the limit. Example: with a limit of 60, a 75-character path shows the dialog,
            // while a path of exactly 60 characters does not.
            if (!Settings.Default.DontShowWorksetPathTooLongWarning && !NovapointConfiguration.IsDownloadPathFromRegistry && pathLength > warningLength)
            {
                var msgBox = new MessageBoxPathTooLongForm(msg);
                msgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Shows a progress item whose work blocks in DataManager.WaitWhileExternalUpdating until
        /// the external update ends. It then returns true, so the item completes and, with
        /// HideOnCompleted, disappears. The flags show a cancel button but tell the manager to
        /// ignore user cancels.
        /// </summary>
        private static void ExternalUpdateMarquee()
        {
            Instance.ProgressManager.StartProgress(ProgressFlags.HideOnCompleted | ProgressFlags.ShowUserCancelButton |
                                                   ProgressFlags.IngnoreUserCancel, item =>
        {
            item.SetMessage(Resources.ExternalUpdateMarqueeText);
            DataManager.WaitWhileExternalUpdating();
                return true;
            });
        }

        /// <summary>
        /// Null when the main form is not a QuadriForWindowsForm; UpdateTitle checks for that case.
        /// </summary>
        protected QuadriForWindowsForm QuadriForWindowsForm => MainForm as QuadriForWindowsForm;


        /// <summary>
        /// Last-chance handler for exceptions raised on the UI thread. The report form is built
        /// before anything else, and the time that took is logged.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            m_Log.Error("Thread Exception caught. Starting error reporting...", e.Exception);

            var timer = Stopwatch.StartNew();
            var exceptionReport = new ExceptionReport(e.Exception, "ThreadException", DateTime.Now, ExceptionFormMode.Crashed);
            m_Log.Debug($"ExceptionReport Form created in {timer.Elapsed}");

            // If application is not closing
            if (Instance is not null)
            {
                // Removing the session file here keeps the next start's abnormal-shutdown check in
                // MainFormOnShown from firing for this session, since this crash is reported
                // through the dialog below.
                QuadriForWindowsForm.RemoveSessionFile();

                // In smoke-test runs no dialog is shown and the process is killed at once, so an
                // unattended run ends instead of waiting for input.
                if (Instance?.DebugSettings?.SmokeTest == true)
                {
                    m_Log.Info("Running in smoke test mode => killing process.");
                    Process.GetCurrentProcess().Kill();
                }
                else
                {
                    exceptionReport.Focus();
                    exceptionReport.BringToFront();

                    // Only an OK result kills the process. Any other result closes the dialog, and
                    // the application keeps running after the exception.
                    if (exceptionReport.ShowDialog() == DialogResult.OK)
                    {
                        m_Log.Error("Thread Exception caught. Force application shutdown!", e.Exception);
                        Process.GetCurrentProcess().Kill();
                    }
                }
            }
        }

        /// <summary>
        /// Follows a switch of the data manager's current model set. Binder.Current mirrors it and
        /// is null when the set is not a Binder. For a new binder, its active-model and change
        /// events are hooked and the saved layout is loaded.
        /// </summary>
        private void DataManagerCurrentModelSetChanged(object sender, EventArgs e)
        {
            Binder currentBinder = CurrentBinder;
            Binder.Current = currentBinder;
            if (currentBinder != null)
            {
                currentBinder.ActiveModelChanged += BinderActiveModelChanged;
                currentBinder.Changed += BinderChanged;

                LoadLayout(Instance.Configuration.LayoutFilename);
            }

            // Called directly with null arguments so that listeners, counters, unit system,
            // default foot type and title fit the new binder at once, without waiting for its next
            // active-model change.
            BinderActiveModelChanged(null, null);
            UpdateProjectTitle();

            // Presentation tasks wait for the next Application.Idle, so they start after the
            // current message handling has finished.
            if (currentBinder != null && currentBinder.Presentations.Count > 0)
            {
                Application.Idle += KickOffPresentationTasks;
            }
        }


        public NovapointLicense NovapointLicense { get; protected set; }

        /// <summary>
        /// Unsubscribes itself first, so it runs once per subscription even though Idle is raised
        /// repeatedly. The binder is read again because it may have changed since the handler was
        /// queued.
        /// </summary>
        private static void KickOffPresentationTasks(object sender, EventArgs e)
        {
            Application.Idle -= KickOffPresentationTasks;

            Binder currentBinder = CurrentBinder;
            if (currentBinder != null)
            {
                currentBinder.Presentations.RunPresentationTasks();
            }
        }


        private void BinderChanged(object sender, EventArgs e)
        {
            UpdateProjectTitle();
        }

        /// <summary>
        /// Moves the model event listeners to the active model. They are removed from every
        /// QuadriModel in the binder (removing a handler that was never added does nothing) and
        /// then added to the active model only. When the active model is one of the binder's
        /// models, repeated calls leave it with a single set of handlers.
        /// </summary>
        private void BinderActiveModelChanged(object sender, ModelSetEventArgs e)
        {
            Binder currentBinder = CurrentBinder;
            if (currentBinder != null)
            {
                foreach (IModel model in currentBinder.Models)
                {
                    var quadriModel = model as QuadriModel;
                    if (quadriModel != null)
                    {
                        RemoveModelListeners(quadriModel);
                    }
                }

                if (CurrentBinder.ActiveModel != null)
                {
                    AddModelListeners(CurrentBinder.ActiveModel);
                    // Its changes (a delete) are recorded for the default undo support's Undo.
                    CurrentBinder.ActiveModel.ActivateUndo(true);
                }
            }

            UpdateStatusbarCounters();

            UpdateProjectTitle();
            UpdateProjectUnitSystem();
            UpdateProjectDefaultFoot();
        }

        /// <summary>
        /// Sets the library-wide default foot type from the active project's coordinate reference
        /// system. Missing CRS info or units count as metre. US survey foot wins when either axis
        /// uses it; international foot is chosen when either axis uses it and neither uses survey
        /// foot; every other case, metric included, falls back to US survey. Example: a horizontal
        /// international foot with a vertical US survey foot gives US survey.
        /// </summary>
        private static void UpdateProjectDefaultFoot()
        {
            if (CurrentBinder == null || CurrentBinder.ActiveModel == null)
            {
                return;
            }

            var projectData = CurrentBinder.ActiveModel;
            var crs = projectData.Project.CRS;
            var crsInfo = crs.GetInfo();

            var horizontalUnit = crsInfo?.Projection?.Unit ?? Unit.Metre;
            var verticalUnit = crsInfo?.Vertical?.Unit ?? Unit.Metre;
            // The Units wrapper is created only to reach its configuration and is not kept after
            // this method.
            var unitCodesHelper = new UnitTransformationWrapper.Units();
            if (horizontalUnit == Unit.USSurveyFoot || verticalUnit == Unit.USSurveyFoot)
            {
                unitCodesHelper.Configuration.SetDefaultFootType(UnitTransformationWrapper.FootType.USSurvey);
            }
            else if (horizontalUnit == Unit.InternationalFoot || verticalUnit == Unit.InternationalFoot)
            {
                unitCodesHelper.Configuration.SetDefaultFootType(UnitTransformationWrapper.FootType
                    .International);
            }
            else
            {
                unitCodesHelper.Configuration.SetDefaultFootType(UnitTransformationWrapper.FootType.USSurvey);
            }
        }

        /// <summary>
        /// Refreshes all three status bar counters. It does nothing without an active model, or
        /// while the status bar does not exist yet.
        /// </summary>
        private static void UpdateStatusbarCounters()
        {
            if (CurrentBinder != null && CurrentBinder.ActiveModel != null && Instance.UI.StatusbarManager != null && Instance.UI.StatusbarManager.Statusbar != null)
            {
                Instance.UI.StatusbarManager.Statusbar.StatusTasksNumber = CountNumberOfTasks();
                Instance.UI.StatusbarManager.Statusbar.StatusFeaturesNumber = CountNumberOfFeaturesInActiveModel();
                Instance.UI.StatusbarManager.Statusbar.StatusNetworksNumber = CountNetworksInActiveModel();
            }
        }

        /// <summary>
        /// Copies the active model's unit system to the global unit configuration and to the status
        /// bar label; any value other than SI or US is treated as SI. The switch runs between the
        /// model's BeginUpdate and EndUpdate calls.
        /// </summary>
        private static void UpdateProjectUnitSystem()
        {
            if (CurrentBinder == null || CurrentBinder.ActiveModel == null)
            {
                return;
            }

            if (Instance?.UI?.StatusbarManager?.Statusbar == null)
            {
                return;
            }

            CurrentBinder.ActiveModel.BeginUpdate();
            switch (CurrentBinder.ActiveModel.UnitSystem)
            {
                case UnitConfiguration.UnitSystem.SI:
                    {
                        UnitConfiguration.UnitConfigurationManager.GetInstance().UnitSystem =
                            UnitConfiguration.UnitSystem.SI;
                        Instance.UI.StatusbarManager.Statusbar.SelectedUnitSystem = "SI";
                        break;
                    }
                case UnitConfiguration.UnitSystem.US:
                    {
                        UnitConfiguration.UnitConfigurationManager.GetInstance().UnitSystem =
                            UnitConfiguration.UnitSystem.US;
                        Instance.UI.StatusbarManager.Statusbar.SelectedUnitSystem = "US Customary";
                        break;
                    }
                default:
                    {
                        UnitConfiguration.UnitConfigurationManager.GetInstance().UnitSystem =
                            UnitConfiguration.UnitSystem.SI;
                        Instance.UI.StatusbarManager.Statusbar.SelectedUnitSystem = "SI";
                        break;
                    }
            }

            CurrentBinder.ActiveModel.EndUpdate();
        }

        #endregion

        #region Public properties

        public static Novapoint Instance => ApplicationBase.Instance as Novapoint;

        public static bool ShowToolTipModelExplorer => Settings.Default.ShowToolTipsModelExplorer;

        public new NovapointEnvironment Environment
        {
            get => base.Environment as NovapointEnvironment;
            protected set => base.Environment = value;
        }

        /// <summary>
        /// False while no debug settings exist; OnInitConfiguration creates them.
        /// </summary>
        public static bool ShowDeveloperInfo => ApplicationBase.Instance.DebugSettings != null && ApplicationBase.Instance.DebugSettings.ShowDeveloperInfo;

        /// <summary>
        /// Each of these command-line switches reads the running application's parsed command line.
        /// Each throws NullReferenceException when that command line is missing or is not a
        /// NovapointCommandLineInterpreter.
        /// </summary>
        public static bool ServerOperationLogInstances
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).ServerOperationLogInstances;
            }
        }

        public static bool ServerToMemory
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).ServerToMemory;
            }
        }

        public static bool StopShareOnValidationError
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).StopShareOnValidationError;
            }
        }

        public static bool AllowImportWithValidationError
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).AllowImportWithValidationError;
            }
        }

        public static bool AllowLessOrEqualModelVersions
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).AllowLessOrEqualModelVersion;
            }
        }

        public static bool ShowForm
        {
            get
            {
                var argsObj = (ApplicationBase.Instance.CommandLine as NovapointCommandLineInterpreter);
                if (argsObj == null)
                {
                    throw new NullReferenceException("Failed to create command line object. Check args!");
                }

                return (argsObj).ShowForm;
            }
        }

        public static bool ShowAttributesWhithoutValuesInPropView => Settings.Default.ShowAttributeWithoutValue;

        public static bool AllowEditingInPropView => Settings.Default.AllowEditingInPropertyView;

        public static bool PresentEnumWithCodeFirstAndThenDescription =>
            Settings.Default.PresentEnumWith_Code_Description;

        /// <summary>
        /// The ARGB settings are packed 32-bit integers, which Color.FromArgb(int) splits into
        /// alpha, red, green and blue bytes. For example, 0xFF000000 (-16777216) is opaque black.
        /// </summary>
        public static Color DownloadedFromServerBackgroundColourWindow3D => Color.FromArgb(Settings.Default
            .DownloadedFromServer_3D_BackgroundColour_Argb);

        public static string DownloadedFromServerPresentationStyleWindow3D =>
            Settings.Default.DownloadedFromServer_3D_PresentationStyle;

        public static bool DownloadedFromServerAutoOpenWindow3D =>
            Settings.Default.DownloadedFromServer_3D_AutoOpen;


        public static Color DownloadedFromServerBackgroundColourPlanWindow => Color.FromArgb(Settings.Default
            .DownloadedFromServer_PlanWindow_BackgroundColour_Argb);

        public static string DownloadedFromServerPresentationStylePlanWindow =>
            Settings.Default.DownloadedFromServer_PlanWindow_PresentationStyle;

        public static bool DownloadedFromServerAutoOpenPlanWindow =>
            Settings.Default.DownloadedFromServer_PlanWindow_AutoOpen;


        public static Color UpdatedFromServerBackgroundColourWindow3D => Color.FromArgb(Settings.Default
            .UpdatedFromServer_3D_BackgroundColour_Argb);

        public static string UpdatedFromServerPresentationStyleWindow3D =>
            Settings.Default.UpdatedFromServer_3D_PresentationStyle;

        public static bool UpdatedFromServerAutoOpenWindow3D => Settings.Default.UpdatedFromServer_3D_AutoOpen;

        public static bool UpdatedFromServerZoomChangesWindow3D => Settings.Default.UpdatedFromServer_3D_ZoomChanges;


        public static Color UpdatedFromServerBackgroundColourPlanWindow => Color.FromArgb(
            Settings.Default.UpdatedFromServer_PlanWindow_BackgroundColour_Argb);

        public static string UpdatedFromServerPresentationStylePlanWindow =>
            Settings.Default.UpdatedFromServer_PlanWindow_PresentationStyle;

        public static bool UpdatedFromServerAutoOpenPlanWindow =>
            Settings.Default.UpdatedFromServer_PlanWindow_AutoOpen;

        public static bool UpdatedFromServerZoomChangesPlanWindow =>
            Settings.Default.UpdatedFromServer_PlanWindow_ZoomChanges;

        public static bool ReserveFromServerAutoOpenPlanWindow => Settings.Default
            .ReserveFromServer_PlanWindow_AutoOpen;

        public static string ReserveFromServerPresentationStylePlanWindow =>
            Settings.Default.ReserveFromServer_PlanWindow_PresentationStyle;

        public static Color ReserveFromServerBackgroundColorPlanWindow => Color.FromArgb(Settings.Default
            .ReserveFromServer_PlanWindow_BackgroundColor_Argb);


        public static bool ReserveFromServerAutoOpenWindow3D => Settings.Default.ReserveFromServer_3D_AutoOpen;

        public static string ReserveFromServerPresentationStyleWindow3D =>
            Settings.Default.ReserveFromServer_3D_PresentationStyle;

        public static Color ReserveFromServerBackgroundColorWindow3D =>
            Color.FromArgb(Settings.Default.ReserveFromServer_3D_BackgroundColor_Argb);


        /// <summary>
        /// Splits the setting on ';' and keeps the stored order; an empty setting yields an empty
        /// list. Example: "A;B" gives A then B, and "A;;B" keeps an empty entry between them,
        /// because Split does not drop empty entries.
        /// </summary>
        public static IEnumerable<string> CoordinateOperationsLibrariesInOrder
        {
            get
            {
                var libs = new List<string>();
                if (!string.IsNullOrEmpty(Settings.Default.CoordinateAdaptersUsageSequence))
                {
                    libs.AddRange(Settings.Default.CoordinateAdaptersUsageSequence.Split(';'));
                }

                return libs;
            }
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Adds the filter to this thread's Windows Forms message loop; nothing in this class
        /// removes it.
        /// </summary>
        private static void RegisterMessageFilter()
        {
            var msgFilter = new NovapointMessageFilter();
            Application.AddMessageFilter(msgFilter);
        }

        private static void ApplicationFormFormClosed(object sender, FormClosedEventArgs e)
        {
            QuadriModel.DisableNCoreLogging();
        }

        public override CommandLineInterpreter OnInterpretArgs(string[] args)
        {
            return ReadArgs(args);
        }

        /// <summary>
        /// Parses the arguments into a new interpreter. OnStart and the static switch properties
        /// read CommandLine back as this type.
        /// </summary>
        public static NovapointCommandLineInterpreter ReadArgs(string[] args)
        {
            NovapointCommandLineInterpreter cmdInterpreter = new NovapointCommandLineInterpreter();
            cmdInterpreter.Interpret(args);

            return cmdInterpreter;
        }

        /// <summary>
        /// Does nothing until the configuration service exists; OnInitConfiguration registers it.
        /// </summary>
        private static void UpdateConfiguration(CommandLineInterpreter commandLine)
        {
            if (Instance.Configuration == null)
            {
                return;
            }

            if (commandLine != null && commandLine.ResetToDefaultConfiguration)
            {
                Instance.Configuration.DeleteUserDataFiles();
            }

            Instance.Configuration.CopyFilesToUserData();
        }

        #endregion

        #region Protected methods

        public override IDataManager OnCreateDataManager()
        {
            return new DataManager();
        }

        /// <summary>
        /// The Shown handler makes MainFormOnShown run once the form is first displayed.
        /// </summary>
        protected override Form OnCreateMainForm()
        {
            QuadriForWindowsForm form = new QuadriForWindowsForm();
            form.Shown += MainFormOnShown;

            return form;
        }

        /// <summary>
        /// Runs on the UI thread when the main form first appears. Waiting on the feature-catalog
        /// task blocks the UI until the catalog has loaded; the null check covers runs started with
        /// SkipFeatureCatalogLoaded. A failure inside that task surfaces here as an
        /// AggregateException.
        /// </summary>
        private void MainFormOnShown(object sender, EventArgs e)
        {
            _initializeNVDBThread?.Wait();

            // From here on, every opening of the ribbon backstage runs the download path length
            // check.
            var drivers = ApplicationBase.Instance.UI.Driver.RibbonDriver as DevExpressRibbonDriver;
            drivers.BackstageShowing += Driver_BackstageShowing;

            // The last session ended abnormally when its session file was still there: the user
            // is offered to report it, unless the command line turned the detection off.
            var npCommandline = CommandLine as NovapointCommandLineInterpreter;
            if (QuadriForWindowsForm.PreviousSessionEndedAbnormally && npCommandline != null && npCommandline.DetectAbnormalShutdown)
            {
                using (var report = new AbnormalShutdownReport())
                {
                    report.ShowDialog(MainForm);
                }
            }
        }

        /// <summary>
        /// The SVG image and folder browser implementations are registered before the driver is
        /// created. The driver is bound to the form's client area. When the main form is not a
        /// QuadriForWindowsForm, m_Driver keeps its earlier value, null on the first call, and that
        /// value is returned.
        /// </summary>
        protected override UiDriver OnCreateUserInterfaceDriver(UiManager uiManager)
        {
            BaseSvgImageHelper.RegisterImplementation(typeof(SvgImageHelper));
            BaseFolderBrowserHelper.RegisterImplementation(typeof(FolderBrowserHelper));

            var quadriWfForm = uiManager.MainForm as QuadriForWindowsForm;
            if (quadriWfForm != null)
            {
                m_Driver = new DivElementsDriver(uiManager, quadriWfForm.ApplicationClientArea);
            }

            return m_Driver;
        }


        #region StartupND

        /// <summary>
        /// Registry value names read under KernelServicesKey by GetEnvironmentFromRegistry and
        /// GetCurrentConfig.
        /// </summary>
        private const string LICENSE_KEY = "License System";

        private const string LANGUAGE_KEY = "Language";

        private const string CURRENTCONFIG_KEY = "Current Config";

        /// <summary>
        /// Main startup sequence, run after OnInitConfiguration. Order matters here: services are
        /// registered before QuadriModel.Configure reads the task performer registry, before the
        /// configuration handlers look up the extension manager, and before the file handling
        /// policies look up the import/export manager. Without them, those lookups would get null
        /// and do nothing.
        /// </summary>
        public override void OnStart(CommandLineInterpreter commandLine)
        {
            
            InitializeEnvironment();
            
            var npCommandline = base.CommandLine as NovapointCommandLineInterpreter;

            // The feature catalog loads on a background task while the rest of startup continues;
            // MainFormOnShown waits for it.
            if (!npCommandline.SkipFeatureCatalogLoaded)
            {
                _initializeNVDBThread = new Task(() =>
                {
                    InitializeNvdb();
                });

                _initializeNVDBThread.Start();
            }
            
            InitializeServices();

            // The Brimeto Connect client the file tools offer under Connections, signed in through the access manager,
            // its data from the environment's Connect address.
            DataManager.ConnectionServiceClients.Add(new BrimetoConnectServiceClient(new BrimetoIdentityAuthenticationService(), new BrimetoDataService()));

            // The command-line name is matched ignoring case. A missing or unknown name falls back
            // to SnapshotOnCreateDisposeOnReferenceChange.
            if (!Enum.TryParse(npCommandline.TaskLoadingMethod, true, out QuadriTaskLoadingMethod loadingMethod))
            {
                loadingMethod = QuadriTaskLoadingMethod.SnapshotOnCreateDisposeOnReferenceChange;
            }

            Core.QuadriModel.EnableNCoreLogging();

            // ReadOnlyAccess is set only for the viewer application category. MainThread passes
            // the dispatcher's thread to the model library.
            QuadriConfigurationParams config = new QuadriConfigurationParams
            {
                DataManager = ApplicationBase.DataManager,
                ApplicationVersion = ApplicationVersion,
                ApplicationName = Title,
                TaskPerformerRegistry = (ITaskPerformerRegistry)GetService(typeof(TaskPerformerRegistry)),
                ReadOnlyAccess = ApplicationCategory == ApplicationCategory.QuadriViewer,
                PurgeDatabaseOnLoad = NovapointConfiguration.PurgeQuadriDatabaseOnLoad,
                UserLoggerProvider = this,
                MainThread = MainThreadDispatcher.Thread,
                UseSqliteTaskStorage = npCommandline.NewTaskStorage,
                StoreQuadriModelInSqlite = ApplicationBase.Instance.Environment.FeatureToggles.StoreQuadriModelInSqlite,
                TaskLoadingMethod = loadingMethod
            };

            QuadriModel.Configure(config);

            InitializeConfigurationHandlers();

            // With the file handlers registered, the installed configuration files the user has
            // no copy of are copied to the user's folder (after a reset, all of them again).
            UpdateConfiguration(commandLine);

            // Output to the developer log view is silenced unless developer info is on.
            if (!DebugSettings.ShowDeveloperInfo)
            {
                TurnOffLog4NetDevAppender();
            }

            // The reset runs before the user config copy. A settings file given on the command
            // line therefore replaces the reset defaults instead of being wiped by them.
            if (npCommandline != null)
            {
                m_Log.Info($"Commandline args: {npCommandline}");

                OnStartResetUserConfig(npCommandline);

                OnStartUserConfig(npCommandline);

                OnStartOverrideExtensionFileName(npCommandline);
                OnStartEnableFeatureFlag(npCommandline);
            }

            // Hook for subclasses; this class does nothing in it.
            InitializeServer(npCommandline);

            LoadFileHandlingPolicies();

            ImportExport.DWG.UpdateFeatureIdWrapper.RegisterUpdateIdCallback();

            FsmManager.DEBUG = ShowDeveloperInfo;


            // For products other than the viewer, and license modes other than professional, an
            // automatic sign-in is tried. Its outcome is only logged, and startup goes on either
            // way. The log shows "null" for the status code when no state came back.
            if (Application.ProductName != "QuadriViewer" && Instance.Environment.NovapointLicenseMode != NovapointLicenseModeEnum.NovapointProfesional)
            {
                var authState = AccessManager.AutoSignIn();

                var authMsg = "null";
                if (authState is not null)
                {
                    authMsg = $"{(int)authState.StatusCode} {authState.StatusCode}";
                }

                m_Log.Debug($"AutoSignIn: Result = {authState?.Status} (status code = {authMsg}, msg = '{authState?.Message}'). IsSignedIn = {AccessManager.IsSignedIn}.");
            }
            else if (Instance.Environment.NovapointLicenseMode == NovapointLicenseModeEnum.NovapointProfesional)
            {
                // In professional mode the license is started through the access manager. If the
                // license object is missing, only an error is logged.
                if(NovapointProfesional.Instance?.NovapointLicense != null)
                {
                    var isLicensed = NovapointProfesional.Instance.NovapointLicense.Start(AccessManager);

                    if (isLicensed)
                    {
                        if (NovapointProfesional.Instance.NovapointLicense != null)
                        {
                            m_Log.Info($"Novapoint license started");
                        }
                        else
                        {
                            m_Log.Error($"Unable to start Novapoint license");
                        }
                    }
                    
                }
                else
                {
                    m_Log.Error($"NovapointProfesional.Instance?.NovapointLicense is null");
                }
            }

            // Analytics and access reporting are set up for every license mode except
            // professional.
            if (Instance.Environment.NovapointLicenseMode != NovapointLicenseModeEnum.NovapointProfesional)
            {
                var reportManager = AccessReportManager.Create();
                var apprName = System.Windows.Forms.Application.ProductName;
                // The analytics service receives the product name, product version, the UI
                // language as a three-letter Windows name, and the assembly version as the install
                // id.
                this.ActionManager.AddAnalyticsService(new AnalyticsReporter.ServiceProviders.Gainsight.Universal.GainsightAnalyticsService(
                            new AnalyticsReporter.ServiceProviders.Gainsight.Universal.GainsightAccountConfig(Instance.Environment.EnvironmentInfo.GainsightTagKey)
                            {
                                GainsightProductKey = Instance.Environment.EnvironmentInfo.GainsightTagKey,
                                Environment = Instance.Environment.EnvironmentInfo.Environment.ToString(),
                            },
                            new AnalyticsReporter.AppRegistration { AppName = apprName, AppVersion = System.Windows.Forms.Application.ProductVersion, AppLanguage = CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName, AppInstallId = ExceptionHelper.GetAssemblyVersion() })
                       );

                // The user is identified and the startup report sent only when a signed-in user
                // with an ID exists, which depends on the sign-in attempt above.
                if(!string.IsNullOrEmpty(AccessManager.CurrentUser?.ID) )
                { 
                    ActionManager.GetAnalyticsService().IdentifyUser(AccessManager.CurrentUser?.SignInName);
                    AnalyticsHelper.InitiateStartupReport(apprName, Instance.Environment.NovapointLicenseMode);
                }

                // The returned task is discarded, so startup does not wait for the delayed report.
                _ = reportManager.ActivateDelayedReport();
            }

            // On a first start this fills in the coordinate system setting.
            SetDefaultLibraryIfFirstTimeStartup();
        }

        /// <summary>
        /// Searches only the first log4net repository. Every appender named DevAppender gets its
        /// threshold set to Off, which drops all its events without removing it. If none is found,
        /// a warning is logged and logging stays unchanged.
        /// </summary>
        private void TurnOffLog4NetDevAppender()
        {
            m_Log.Debug("ShowDeveloperInfo is false, turning off log4net logging to developer log view.");
            var logrepository = (LogManager.GetAllRepositories())[0];
            var appenders = logrepository.GetAppenders();
            bool appenderFound = false;

            foreach (var t in appenders)
            {
                var appenderSkeleton = t as AppenderSkeleton;
                if ("DevAppender" == appenderSkeleton?.Name)
                {
                    appenderSkeleton.Threshold = log4net.Core.Level.Off;
                    appenderFound = true;
                }
            }

            if (!appenderFound)
            {
                m_Log.Warn("Could not find log4net appender named 'DevAppender'. Failed to turn off log4net logging to developer log view.");
            }
        }

        /// <summary>
        /// A settings file named on the command line overwrites the current settings file. A
        /// missing source file only produces a warning, and the current settings stay.
        /// </summary>
        private static void OnStartUserConfig(NovapointCommandLineInterpreter npCommandline)
        {
            if (!string.IsNullOrEmpty(npCommandline.UserConfigFileName))
            {
                if (!File.Exists(npCommandline.UserConfigFileName))
                {
                    m_Log.WarnFormat("Input configuration file don't exist! [{0}]",
                        npCommandline.UserConfigFileName);
                }
                else
                {
                    string destFile = Instance.Configuration.SettingsFilename;
                    File.Copy(npCommandline.UserConfigFileName, destFile, true);
                    m_Log.InfoFormat("Using user configuration from file {0}", npCommandline.UserConfigFileName);
                }
            }
        }

        /// <summary>
        /// The override applies only when the named file exists; otherwise it is ignored without a
        /// log entry.
        /// </summary>
        private void OnStartOverrideExtensionFileName(NovapointCommandLineInterpreter npCommandline)
        {
            var extFileName = npCommandline.ExtensionFileName;

            if (!string.IsNullOrEmpty(extFileName) && File.Exists(extFileName))
            {
                NovapointConfiguration.ExtensionsFilename = extFileName;
                m_Log.InfoFormat("Default extension file is overriden! New file is '{0}'", extFileName);
            }
        }

        /// <summary>
        /// Resets only when there is a settings file present to reset.
        /// </summary>
        private static void OnStartResetUserConfig(NovapointCommandLineInterpreter npCommandline)
        {
            if (npCommandline.ResetUserConfig && File.Exists(Instance.Configuration.SettingsFilename))
            {
                ResetUserConfig();
            }
        }
        /// <summary>
        /// Enable feature flag from commandline (adhoc command)
        /// </summary>
        private static void OnStartEnableFeatureFlag(NovapointCommandLineInterpreter npCommandline)
        {
            // Accepts only keys the feature toggles already know, and only switches them on; an
            // unknown key is ignored silently. The switch carries a single key, so one flag can be
            // enabled per run.
            if (!string.IsNullOrEmpty(npCommandline.EnableFeatureFlag))
            {
                var featureKeys = ApplicationBase.Instance.Environment.FeatureToggles.GetAllKeys();
                if (featureKeys.Contains(npCommandline.EnableFeatureFlag))
                {
                    ApplicationBase.Instance.Environment.FeatureToggles.OverrideValue(npCommandline.EnableFeatureFlag, true);
                }
            }
        }

        /// <summary>
        /// Reload user settings from the settings file
        /// </summary>
        public static void ReloadUserConfig()
        {
            XmlSettingsProvider.ReLoad();
        }

        /// <summary>
        /// Reset user settings to application default settings
        /// </summary>
        public static void ResetUserConfig()
        {
            // The user's settings file is deleted first, whatever happens next.
            var currentSettingsPath = new FileInfo(ApplicationBase.Instance.Configuration.SettingsFilename);
            currentSettingsPath.Delete();

            string appConfigurationPattern =
                $".*{NovapointConfiguration.ConfigurationBaseFolder}[\\\\](.*)";

            var match = Regex.Match(currentSettingsPath.FullName, appConfigurationPattern);
            if (match.Success)
            {
                var defaultSettings = new FileInfo(Path.Combine(NovapointConfiguration.AppConfigurationDirectory.FullName, match.Groups[1].Value));
                // Without a default file, the deleted settings file is not replaced, and the log
                // states that application defaults are in use.
                if (!defaultSettings.Exists)
                {
                    m_Log.WarnFormat("Reset user configuration failed due to missing file {0}", defaultSettings.FullName);
                    m_Log.InfoFormat("Using Application default 'user settings'. Edit '{0}' or use option form inside the application to change user settings.", currentSettingsPath.Name);
                }
                else
                {
                    File.Copy(defaultSettings.FullName, currentSettingsPath.FullName, true);
                    m_Log.DebugFormat("Reset user configuration. Get config from {0}", defaultSettings.FullName);
                }
            }
            else
            {
                m_Log.WarnFormat("Reset user config failed! Did not find a match in the input '{0}'. Looking for a \"{1}\" folder.", currentSettingsPath.FullName, NovapointConfiguration.ConfigurationBaseFolder);
            }
        }

        #endregion StartupND

        /// <summary>
        /// Throws InvalidOperationException until InitializeServices has registered the registry.
        /// </summary>
        public static ITaskPerformerRegistry TaskPerformerRegistry
        {
            get
            {
                var performerRegistry = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry)) as TaskPerformerRegistry;
                if (performerRegistry == null)
                {
                    throw new InvalidOperationException("Failed to get task performer registry!");
                }
                return performerRegistry;
            }
        }

        #endregion

        #region Public override methods

        /// <summary>
        /// Each default support object is created on first access, and the same instance is
        /// returned afterwards.
        /// </summary>
        public override IDeleteSupport DefaultDeleteSupport => m_DeleteSupport ?? (m_DeleteSupport = new Actions.NovapointDeleteSupport());

        public override IUndoSupport DefaultUndoSupport => m_UndoSupport ?? (m_UndoSupport = new Actions.NovapointUndoSupport());

        public override ISelectItemSupport DefaultSelectItemSupport => m_SelectItemSupport ?? (m_SelectItemSupport = new NovapointSelectItemSupport());

        #endregion

        #region Private static methods

        /// <summary>
        /// Logs environment facts for diagnostics: entry assembly name and version, the build and
        /// version text files, culture formats, and key folders. Without an entry assembly, as when
        /// hosted from unmanaged code, nothing is logged at all, culture and paths included.
        /// Without a version, the two text files are skipped.
        /// </summary>
        private void InitializeEnvironment()
        {
            var assem = Assembly.GetEntryAssembly();
            if (assem == null)
            {
                return;
            }
            var assemName = assem.GetName();
            var version = assemName.Version;
            if (version != null)
            {
                // ReSharper disable once UseStringInterpolation
                m_Log.Info("Entry Assembly is " + assemName + " (" + version + ")");

                LogBuildNumberTxt(assem);
                LogVersionTxt(assem);
            }

            StringBuilder cultureSettingsSb = new StringBuilder();
            var ci = CultureInfo.CurrentCulture;
            cultureSettingsSb.Append(string.Format(@"CurrentCulture settings [NumberDecimalSeparator: '{0}'",
                                                   ci.NumberFormat.NumberDecimalSeparator));
            cultureSettingsSb.Append(string.Format(@", NumberDecimalDigits: '{0}'",
                                                   ci.NumberFormat.NumberDecimalDigits));
            cultureSettingsSb.Append(string.Format(@", NumberGroupSeparator: '{0}'",
                                                   ci.NumberFormat.NumberGroupSeparator));
            cultureSettingsSb.Append(string.Format(@", NegativeSign: '{0}'",
                                                   ci.NumberFormat.NegativeSign));
            cultureSettingsSb.Append(string.Format(@", PercentDecimalSeparator: '{0}'",
                                                   ci.NumberFormat.PercentDecimalSeparator));
            cultureSettingsSb.Append(string.Format(@", CurrencySymbol: '{0}'",
                                                   ci.NumberFormat.CurrencySymbol));
            cultureSettingsSb.Append(string.Format(@", CurrencyDecimalSeparator: '{0}'",
                                                   ci.NumberFormat.CurrencyDecimalSeparator));
            cultureSettingsSb.Append(string.Format(@", ShortDatePattern: '{0}'", ci.DateTimeFormat.ShortDatePattern));
            cultureSettingsSb.Append(string.Format(@", LongDatePattern: '{0}'", ci.DateTimeFormat.LongDatePattern));
            cultureSettingsSb.Append(string.Format(@", ShortTimePattern: '{0}'",
                                                   ci.DateTimeFormat.ShortTimePattern));
            cultureSettingsSb.Append(string.Format(@", LongTimePattern: '{0}'", ci.DateTimeFormat.LongTimePattern));
            cultureSettingsSb.Append(string.Format(@", DateSeparator: '{0}'", ci.DateTimeFormat.DateSeparator));
            cultureSettingsSb.Append(string.Format(@", TimeSeparator: '{0}'", ci.DateTimeFormat.TimeSeparator));
            cultureSettingsSb.Append(string.Format(@", FirstDayOfWeek: '{0}']", ci.DateTimeFormat.FirstDayOfWeek));
            m_Log.Info(cultureSettingsSb.ToString());

            m_Log.InfoFormat("StartupPath is {0}", Application.StartupPath);
            m_Log.InfoFormat("UserAppDataPath is {0}", Application.UserAppDataPath);
            m_Log.InfoFormat("LocalApplicationData is {0}",
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData));
        }

        /// <summary>
        /// Reads Configuration\Default\&lt;ProductName&gt;.Version.txt beside the entry assembly.
        /// An empty result logs nothing, and any exception becomes a warning and is swallowed.
        /// </summary>
        private static void LogVersionTxt(Assembly assem)
        {
            try
            {
                var assemblyPath = Path.GetDirectoryName(assem.Location);
                string verfile = Path.Combine(assemblyPath, "Configuration", "Default", Application.ProductName + ".Version.txt");
                string version = ReadBuildNumberTxt(verfile);
                if (!String.IsNullOrEmpty(version))
                {
                    // ReSharper disable once UseStringInterpolation
                    m_Log.Info(Application.ProductName + ".Version.txt is " + version);
                }
            }
            catch (Exception)
            {
                m_Log.Warn("Failed to get text from Application Version.txt file.");
            }
        }

        /// <summary>
        /// Reads BuildNumber.txt beside the entry assembly. An empty or missing file logs nothing,
        /// and any exception becomes a warning.
        /// </summary>
        private static void LogBuildNumberTxt(Assembly assem)
        {
            try
            {
                var location = Path.GetDirectoryName(assem.Location);
                string buildnumberfile = Path.Combine(location, "BuildNumber.txt");
                string buildnumber = ReadBuildNumberTxt(buildnumberfile);
                if (!String.IsNullOrEmpty(buildnumber))
                {
                    // ReSharper disable once UseStringInterpolation
                    m_Log.Info("BuildNumber.txt is " + buildnumber);
                }
            }
            catch (Exception)
            {
                m_Log.Warn("Failed to get text from BuildNumber.txt");
            }
        }

        /// <summary>
        /// Read the whole file into a string and if file doesn't exist return empty string.
        /// Handles LF and CRLF.
        /// </summary>
        private static string ReadBuildNumberTxt(string file)
        {
            // Lines are trimmed and joined with the literal text "(LF)". Example: " 12 \r\nabc\n"
            // gives "12(LF)abc". Blank lines before any text are dropped, because an empty result
            // is replaced by the next line. Path.Combine with a single argument returns the path
            // unchanged.
            if (!File.Exists(file))
            {
                return string.Empty;
            }

            string tekst = string.Empty;
            using (TextReader reader = File.OpenText(Path.Combine(file)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (tekst != string.Empty)
                    {
                        tekst = tekst + "(LF)" + line.Trim();
                    }
                    else
                    {
                        tekst = line.Trim();
                    }
                }
            }
            return tekst;
        }


        /// <summary>
        /// Creates and disposes a temporary QuadriModel on a BackgroundWorker so the model
        /// assemblies load before their first real use.
        /// </summary>
        private void ForceLoadDependencies()
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += ForceLoadDependenciesDoWork;
            backgroundWorker.RunWorkerCompleted += ForceLoadDependenciesRunWorkerCompleted;

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Rethrows a worker error wrapped in WorkerThreadException. When the worker was started
        /// from the UI thread, this handler runs there and the exception reaches
        /// Application_ThreadException.
        /// </summary>
        private static void ForceLoadDependenciesRunWorkerCompleted(object sender,
                                                                    RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                throw new WorkerThreadException(e.Error);
            }
        }

        /// <summary>
        /// Refreshes the plugin formats the import/export manager supports; does nothing when that
        /// manager is not registered.
        /// </summary>
        private static void LoadFileHandlingPolicies()
        {
            var fileManager = ServiceManager.Instance.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager;
            if (fileManager == null)
            {
                return;
            }

            fileManager.UpdateSupportedPluginFormats();
        }

        private static void ForceLoadDependenciesDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Quick & dirty solution, create an instance of QuadriModel to
                // force loading of assemblies.
                QuadriModel model = QuadriModel.CreateTemporary();
                model.Dispose();
            }
            catch (Exception ex)
            {
                m_Log.Warn("Exception while trying to create temporary model.. we allow this exception to pass (only a performance enhancement)", ex);
            }
        }

        /// <summary>
        /// Virtual hook called from OnStart with the parsed command line, which may be null; the
        /// base version does nothing.
        /// </summary>
        internal virtual void InitializeServer(NovapointCommandLineInterpreter npCommandline)
        {
            // only override in windows service
        }

        /// <summary>
        /// Runs on the background task started in OnStart. It gathers the UI culture, its fallbacks
        /// joined with ';' (e.g. "nb-NO;en"), the installed catalog folders and the cache folder.
        /// It then initializes the feature catalog through the model factory. A run longer than 500
        /// ms is logged as a warning.
        /// </summary>
        private static void InitializeNvdb()
        {
            Stopwatch stopWatch = Stopwatch.StartNew();
            var culture = Instance.Environment.UiCulture;
            var cultureName = culture.Name;
            var cultureFallbackNames = string.Join(";", Instance.Environment.UiCultureFallbacks.Select(ci => ci.Name));
            var catalogsFolders = NovapointConfiguration.GetInstalledFeatureCatalogsFolders();
            var cacheFolder = NovapointConfiguration.GetFeatureCatalogCacheFolder();
            //create cacheFolder if it does not exist (it acts as an indicator for whether registers need to be reloaded on disk or can be loaded by serialization)
            if (!Directory.Exists(cacheFolder))
            {
                Directory.CreateDirectory(cacheFolder);
                m_Log.Info("Feature Catalog Cache folder created (" + cacheFolder + ")");
            }

            // Must set owner and producer to these values so QuadriStore can read
            // SOSI files without problems.
            QuadriModelFactory.InitNVDB(FileHandlingPolicies.QuadriDBOwner, FileHandlingPolicies.QuadriDBProducer,
                                        FileHandlingPolicies.QuadriDBCurrentVersion, catalogsFolders, cacheFolder,
                                        cultureName, cultureFallbackNames);
            m_Log.Debug("InitNVDB with owner:'" + FileHandlingPolicies.QuadriDBOwner +
                        "', producer:'" + FileHandlingPolicies.QuadriDBProducer +
                        "', " +
        $"ID of current type registry :'{FileHandlingPolicies.QuadriDBCurrentVersion}', culture:'{cultureName}'({culture.DisplayName}), " +
                        "cultureFallbacks:'" + cultureFallbackNames + "'");

            if (stopWatch.ElapsedMilliseconds > 500)
            {
                m_Log.WarnFormat("InitializeNvdb used {0}ms!", stopWatch.ElapsedMilliseconds);
            }
        } // InitializeNVDB

        public static bool HasVersionChangedSinceLastRun()
        {
            bool changed = CurrentAssemblyVersion != Settings.Default.VersionLastRun;
            return changed;
        }

        private static string CurrentAssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        #endregion

        #region Public virtual properties

        /// <summary>
        /// Both resolve the configuration from the service manager on every access and are null
        /// until OnInitConfiguration registers it.
        /// </summary>
        public override ConfigurationBase Configuration => NovapointConfiguration;

        public NovapointConfiguration NovapointConfiguration => (NovapointConfiguration)ApplicationBase.Instance.GetService(typeof(NovapointConfiguration));

        #endregion

        #region Public override methods

        /// <summary>
        /// Runs before OnStart. Outside standalone mode an AutoCAD connection object is created.
        /// Debug settings are then built from the command line and feature toggles, the splash is
        /// set up, and the NovapointConfiguration service is registered. Configuration and every
        /// later configuration lookup depend on that service. Always returns true.
        /// </summary>
        public override bool OnInitConfiguration()
        {
            var args = CommandLine as NovapointCommandLineInterpreter;
            if (!Environment.StandAlone)
            {
                m_Log.Info("Starting in ACAD mode...");
                AutoCAD = new AutoCadConnection(this);
            }

            DebugSettings = new NovapointDebugSettings(args, Environment.FeatureToggles);

            QuadriForWindowsForm.SetupSplash(args);

            // Initialize the NovapointConfiguration for both apps (ACAD & FW)
            ServiceManager.Instance.AddService(typeof(NovapointConfiguration), new NovapointConfiguration(
                new[] { new ApplicationVersionDescription("Brimeto", "Quadri", "24.00", "Quadri") }
            ));

            return true;
        }

        /// <summary>
        /// In standalone mode the file path is handed to Process.Start. Otherwise a connection is
        /// created and started when none is running, and the file is opened through it.
        /// </summary>
        public void OpenFileInAutoCad(string filepath)
        {
            bool standAlone = Instance.Environment.StandAlone;
            if (standAlone)
            {
                Process.Start(filepath);
            }
            else
            {
                if (!IsAutoCadRunning())
                {
                    AutoCAD = new AutoCadConnection(this);
                    AutoCAD.Startup();
                }
                AutoCAD.OpenFileInAutoCad(filepath);
            }
        }

        /// <summary>
        /// Null when no model set is current, or when the current one is not a Binder.
        /// </summary>
        public static Binder CurrentBinder => ApplicationBase.DataManager.CurrentModelSet as Binder;

        public static bool HasCurrentBinder => CurrentBinder != null;

        /// <summary>
        /// For callers that need a binder: throws InvalidOperationException instead of returning
        /// null.
        /// </summary>
        public static Binder EnsureCurrentBinder()
        {
            if (!HasCurrentBinder)
            {
                throw new InvalidOperationException("Binder not initialized");
            }

            return CurrentBinder;
        }

        /// <summary>
        /// The project title is the binder name, plus two spaces and the active model's name in
        /// brackets when a model is active. Example: binder "Road" with model "Design" gives "Road
        /// [Design]". Without a binder it is an empty string.
        /// </summary>
        private void UpdateProjectTitle()
        {
            string projectTitle = string.Empty;
            var binder = CurrentBinder;
            if (binder != null)
            {
                projectTitle = binder.Name;
                if (CurrentBinder.ActiveModel != null)
                {
                    projectTitle = projectTitle + "  [" + binder.ActiveModel.Name + "]";
                }
            }
            ProjectTitle = projectTitle;
        }

        /// <summary>
        /// Does nothing before the form has been shown, or when the form or its ribbon is missing.
        /// Calls from other threads are marshalled to the form's thread with Invoke, which blocks
        /// the caller until the UI thread has run it.
        /// </summary>
        protected override void UpdateTitle()
        {
            if (!FormShown)
            {
                return;
            }

            var anyForm = QuadriForWindowsForm;
            if (anyForm == null || anyForm.Ribbon == null)
            {
                // We can not make sure if we are running in process or not. Possibly started from AutoCAD
                // so we only work if we can find a form and a ribbon.
                return;
            }

            if (anyForm.InvokeRequired)
            {
                anyForm.Invoke(new MethodInvoker(UpdateTitle), Title, ProjectTitle);
                return;
            }

            anyForm.UpdateTitle(Title, ProjectTitle);
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Handles objects added or removed. Only events from the active model change the counters,
        /// which are recomputed in full.
        /// </summary>
        private static void ModelObjectsChanged(object sender, ObjectModelEventArgs e)
        {
            if (sender as QuadriModel == CurrentBinder.ActiveModel)
            {
                // NovapointProjectBase.GetProjectSize() doesn't scale with the number
                // of features, and its too slow for large models.
                if (Instance.UI.StatusbarManager != null && Instance.UI.StatusbarManager.Statusbar != null)
                {
                    Instance.UI.StatusbarManager.Statusbar.StatusFeaturesNumber = CountNumberOfFeaturesInActiveModel();
                    Instance.UI.StatusbarManager.Statusbar.StatusNetworksNumber = CountNetworksInActiveModel();
                }
            }
        }

        /// <summary>
        /// A batch update recomputes the feature and network counters without checking which model
        /// sent it.
        /// </summary>
        private static void ModelBatchUpdatePerformed(object sender, ObjectModelBatchEventArgs e)
        {
            if (Instance.UI.StatusbarManager != null && Instance.UI.StatusbarManager.Statusbar != null)
            {
                Instance.UI.StatusbarManager.Statusbar.StatusFeaturesNumber = CountNumberOfFeaturesInActiveModel();
                Instance.UI.StatusbarManager.Statusbar.StatusNetworksNumber = CountNetworksInActiveModel();
            }
        }

        /// <summary>
        /// Count NetElements (not members) in the current project.
        /// </summary>
        private static int CountNetworksInActiveModel()
        {
            // Gives 0 without a binder or active model.
            int count = 0;
            Binder binder = CurrentBinder;
            if (binder != null && binder.ActiveModel != null)
            {
                count = binder.ActiveModel.Project.GetNetElementCount();
            }

            return count;
        }

        /// <summary>
        /// When a model's task tree changes, only the task counter is refreshed.
        /// </summary>
        private static void ModelTaskModelChanged(object sender, EventArgs e)
        {
            if (Instance.UI.StatusbarManager != null && Instance.UI.StatusbarManager.Statusbar != null)
            {
                Instance.UI.StatusbarManager.Statusbar.StatusTasksNumber = CountNumberOfTasks();
            }
        }

        private static int CountNumberOfFeaturesInActiveModel()
        {
            int count = 0;
            Binder binder = CurrentBinder;
            if (binder != null && binder.ActiveModel != null)
            {
                count = binder.ActiveModel.Project.GetProjectSize();
            }
            return count;
        }

        /// <summary>
        /// Reads CurrentBinder without a null check and returns 0 when it has no active model.
        /// </summary>
        private static int CountNumberOfTasks()
        {
            if (CurrentBinder.ActiveModel == null)
            {
                return 0;
            }

            return CurrentBinder.ActiveModel.TaskRoot.CountDefinitions();
        }

        /// <summary>
        /// Add and Remove must name the same four events with the same handlers. Otherwise the
        /// removal in BinderActiveModelChanged would leave handlers on models that are no longer
        /// active.
        /// </summary>
        private static void AddModelListeners(QuadriModel model)
        {
            model.ObjectsAdded += ModelObjectsChanged;
            model.ObjectsRemoved += ModelObjectsChanged;
            model.BatchUpdatePerformed += ModelBatchUpdatePerformed;
            model.TaskModelChanged += ModelTaskModelChanged;
        }

        private static void RemoveModelListeners(QuadriModel model)
        {
            model.ObjectsAdded -= ModelObjectsChanged;
            model.ObjectsRemoved -= ModelObjectsChanged;
            model.BatchUpdatePerformed -= ModelBatchUpdatePerformed;
            model.TaskModelChanged -= ModelTaskModelChanged;
        }

        #endregion

        #region Inits

        /// <summary>
        /// Registers the six services that startup looks up through ServiceManager; OnStart calls
        /// it before any of those lookups.
        /// </summary>
        internal void InitializeServices()
        {
            ServiceManager manager = ServiceManager.Instance;
            manager.AddService(typeof(ApplicationOptionsManager), new ApplicationOptionsManager());
            manager.AddService(typeof(ExtensionManager), ExtensionManager.Instance);
            manager.AddService(typeof(ImExAdapterManager), new ImExAdapterManager());
            manager.AddService(typeof(ConverterManager), new ConverterManager());
            manager.AddService(typeof(TaskPerformerRegistry), new TaskPerformerRegistry());
            manager.AddService(typeof(ConversionFileManager), new ConversionFileManager());
        }

        /// <summary>
        /// The configuration is registered as a file handler with itself and with the extension
        /// manager, in each case only when that object implements IConfigurationFileManager.
        /// </summary>
        private void InitializeConfigurationHandlers()
        {
            var configuration = Configuration;
            var configurationFileManager = Configuration as IConfigurationFileManager;
            if (configurationFileManager != null)
            {
                configurationFileManager.RegisterFileHandler(configuration);
            }

            var extensionManager = GetService(typeof(ExtensionManager)) as IConfigurationFileManager;
            if (extensionManager != null)
            {
                extensionManager.RegisterFileHandler(configuration);
            }
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Static connection used by OnInitConfiguration, OpenFileInAutoCad and
        /// GetConnectedClients. This class creates it only outside standalone mode.
        /// </summary>
        internal static AutoCadConnection AutoCAD { get; set; }

        #endregion

        #region Public static properties

        /// <summary>
        /// False when no connection exists.
        /// </summary>
        public static bool IsAutoCadRunning()
        {
            return AutoCAD != null && AutoCAD.IsRunning;
        }

        #endregion

        #region Properties

        internal NovapointServer Server { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// An empty map when there is no AutoCAD connection; otherwise the connection's own map is
        /// returned.
        /// </summary>
        public Dictionary<int, string> GetConnectedClients()
        {
            var map = new Dictionary<int, string>();
            if (AutoCAD != null)
            {
                map = AutoCAD.GetConnectedClients();
            }
            return map;
        }

        /// <summary>
        /// Returns null when no window is active, when it is not a GraphicalWindow, or when drawing
        /// fails (the error is logged). The bitmap matches the window's current width and height.
        /// </summary>
        public System.Drawing.Bitmap GetSnapshotOfActiveGraphicalWindow()
        {
            var activeWindow = UI.WindowManager.FindActiveWindow();

            if (activeWindow == null || !(activeWindow is GraphicalWindow))
            {
                return null;
            }

            var bmp = new Bitmap(activeWindow.Width, activeWindow.Height);

            try
            {
                activeWindow.DrawToBitmapCustom(bmp, new Rectangle(0, 0, activeWindow.Width, activeWindow.Height));
                return bmp;
            }
            catch (Exception e)
            {
                m_Log.Error(e);
                return null;
            }
        }

        /// <summary>
        /// The MIME type must match a GDI+ encoder exactly, e.g. "image/jpeg" or "image/png".
        /// Anything else throws ArgumentException before a snapshot is taken. Quality 50 is passed
        /// to the encoder. Returns null when there is no snapshot.
        /// </summary>
        public string GetSnapshotOfActiveGraphicalWindowAsBase64(string mimeType)
        {
            var imageEncoders = ImageCodecInfo.GetImageEncoders();
            var imageencoder = imageEncoders.FirstOrDefault(t => t.MimeType == mimeType);
            if (imageencoder == null)
            {
                throw new ArgumentException("Unsupported MIME type: " + mimeType, "mimeType");
            }

            var bmp = GetSnapshotOfActiveGraphicalWindow();
            if (bmp == null)
            {
                return null;
            }
            using (var ms = new MemoryStream())
            {
                var encoderParams = new EncoderParameters(1);
                encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);
                bmp.Save(ms, imageencoder, encoderParams);

                var imageBytes = ms.ToArray();
                return Convert.ToBase64String(imageBytes);
            }
        }

        /// <summary>
        /// Decodes the base64 text into bytes and loads a Bitmap from them; invalid base64 makes
        /// Convert throw FormatException.
        /// </summary>
        public Bitmap Base64StringToBitmap(string base64String)
        {
            Bitmap bmpReturn;
            byte[] byteBuffer = Convert.FromBase64String(base64String);

            var memoryStream = new MemoryStream(byteBuffer) { Position = 0 };
            bmpReturn = (Bitmap)Bitmap.FromStream(memoryStream);
            memoryStream.Close();

            return bmpReturn;
        }

        /// <summary>
        /// Reads the license mode, language and current configuration from the user's registry key.
        /// Outputs default to viewer mode and empty strings. Value "2", "3" or "4" selects
        /// professional, base or draft; any other value, or none, leaves viewer. Returns true only
        /// when the key exists, the mode is not viewer, and both strings are non-empty. A
        /// SecurityException is logged and gives false; other exceptions propagate.
        /// </summary>
        public static bool GetEnvironmentFromRegistry(out NovapointLicenseModeEnum license, out string lang, out string currentConfig)
        {
            license = NovapointLicenseModeEnum.QuadriViewer;
            lang = currentConfig = string.Empty;

            try
            {
                using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KernelServicesKey, false))
                {
                    if (key != null)
                    {
                        object oLicense = key.GetValue(LICENSE_KEY);
                        if (oLicense != null)
                        {
                            switch (oLicense.ToString())
                            {
                                case "2":
                                    license = NovapointLicenseModeEnum.NovapointProfesional;
                                    break;
                                case "3":
                                    license = NovapointLicenseModeEnum.QuadriBase;
                                    break;
                                case "4":
                                    license = NovapointLicenseModeEnum.QuadriDraft;
                                    break;
                                default:
                                    license = NovapointLicenseModeEnum.QuadriViewer;
                                    break;
                            }
                        }

                        object oLang = key.GetValue(LANGUAGE_KEY);
                        if (oLang != null)
                        {
                            lang = oLang.ToString();
                        }

                        object oCfg = key.GetValue(CURRENTCONFIG_KEY);
                        if (oCfg != null)
                        {
                            currentConfig = oCfg.ToString();
                        }

                        return license != NovapointLicenseModeEnum.QuadriViewer && !string.IsNullOrEmpty(lang) &&
                               !string.IsNullOrEmpty(currentConfig);
                    }
                }
            }
            catch (System.Security.SecurityException x)
            {
                m_Log.Error("SecurityException reading language and config from registry.", x);
            }

            return false;
        }

        /// <summary>
        /// Returns the Current Config value, or an empty string when the key or the value is
        /// missing; registry exceptions are not caught here.
        /// </summary>
        public static string GetCurrentConfig()
        {
            string currentConfig = string.Empty;

            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KernelServicesKey, false))
            {
                if (key != null)
                {
                    object oCfg = key.GetValue(CURRENTCONFIG_KEY);
                    if (oCfg != null)
                    {
                        currentConfig = oCfg.ToString();
                    }
                }
            }

            return currentConfig;
        }

        /// <summary>
        /// On a first start the coordinate system setting still holds "undefined". A current
        /// configuration of "US", in any letter case, then selects the TGL library; anything else
        /// selects EPSG. The settings are saved, so this branch is not taken again.
        /// </summary>
        private void SetDefaultLibraryIfFirstTimeStartup()
        {
            var coordinateSystemId = Settings.Default.CoordinateSystem;
            if (coordinateSystemId.Equals("undefined"))
            {
                var currentConfig = GetCurrentConfig();
                if (currentConfig.ToUpper().Equals("US"))
                {
                    Settings.Default.UseTglLibrary = true;
                    Settings.Default.CoordinateSystem = "TGL";
                }
                else
                {
                    Settings.Default.UseTglLibrary = false;
                    Settings.Default.CoordinateSystem = "EPSG";
                }
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Starts the configuration switcher, with "-free" in viewer mode, and blocks until it
        /// exits. Returns its exit code, or 1 when no process was started or starting it threw.
        /// </summary>
        public static int StartConfigSwitcher(bool viewerMode = false)
        {
            try
            {
                string argument = string.Empty;
                if (viewerMode)
                {
                    argument = "-free";
                }

                var process = Process.Start(NovapointConfiguration.ConfigSwitcherExe, argument);
                if (process == null)
                {
                    return 1;
                }

                process.WaitForExit();
                m_Log.DebugFormat($"ConfigSwitcherExe ExitCode {process.ExitCode}");
                return process.ExitCode;
            }
            catch (Exception ex)
            {
                m_Log.Warn("Exception when trying to start config switcher exe", ex);
                return 1;
            }
        }

        /// <summary>
        /// Cache for GetNpAcadVersion; once it is set, the switcher is not run again.
        /// </summary>
        private static string AcadVersion  { get; set; }

        /// <summary>
        /// The switcher reports the version through its exit code in hundredths. Example: exit code
        /// 2400 gives 24.0, formatted as "24.00" (or "24,00" in comma cultures, turned into "24.00"
        /// by the replace). A missing switcher caches "0.0", and a null process caches "0.00".
        /// Blocks until the switcher exits.
        /// </summary>
        public static string GetNpAcadVersion()
        {
            if (!string.IsNullOrEmpty(AcadVersion))
            {
                return AcadVersion;
            }

            float version = 0.0f;
            int exitCode = 0;
            var fileExists = File.Exists(NovapointConfiguration.ConfigSwitcherExe);
            if (fileExists)
            {
                var process = Process.Start(NovapointConfiguration.ConfigSwitcherExe, "-getversion");
                if (process != null)
                {
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                    version = (float) exitCode/100;
                }

                AcadVersion = version.ToString("N2").Replace(",", ".");
            }
            else
            {
                AcadVersion = "0.0";
            }

            m_Log.DebugFormat("GetNpAcadVersion returned '{0}' [ExitCode:{1}]", AcadVersion, exitCode);

            return AcadVersion;
        }

        /// <summary>
        /// Gives the release marker when EndUserVerification.xml exists in the application
        /// configuration directory, and the development marker otherwise.
        /// </summary>
        private string GetDevOrRelease()
        {
            string fileName = "EndUserVerification.xml";
            var endUserFile = new FileInfo(Path.Combine(NovapointConfiguration.AppConfigurationDirectory.FullName, fileName));
            if (!endUserFile.Exists)
            {
                return "QfW.Dev";
            }

            return "QfW.Rel";
        }

        #endregion

        #region Properties

        public NovapointSupportFlags SupportFlags { get; set; }

        #endregion
    }
}
