using System;
using JetBrains.Annotations;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Driver;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Core.Tools;
using System.Diagnostics;
using System.Configuration;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using Microsoft.Win32;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyvovo.Core.Application
{
    /// <summary>
    /// Base for the desktop application; the derived constructor must leave OnCreateDataManager and
    /// OnCreateMainForm usable, because both are called from this base constructor before the
    /// derived fields are set.
    /// </summary>
    public abstract class ApplicationBase : IUserLoggerProvider
    {
        #region Private fields
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private EnvironmentBase m_Environment;

        private UiManager m_UiManager;

        private readonly Form m_MainForm;

        private readonly Dispatcher m_MainThreadDispatcher;

        protected static ApplicationBase m_Application;

        private readonly ActionManager m_ActionManager;

        private readonly ActionCreator m_ActionCreator;

        private readonly ToolManager m_ToolManager;

        private readonly InteractionManager m_InteractionManager;

        private readonly List<ICancelHandler> m_CancelHandlers;

        private readonly IDataManager m_DataManager;

        private bool m_LayoutLoaded;

        private bool m_FormShown;

        private readonly FsmManager m_FsmManager;

        private readonly FSMInteractionManager m_FsmInteractionManager;

        private string m_Title = "";

        private string m_ProjectTitle = "";

        private readonly ObjectInfoProvider m_ObjectInfoProvider = new ObjectInfoProvider();

        private readonly StationEquationProvider m_StationEquationProvider = new StationEquationProvider();

        private int m_LastActionUpdate = 0;

        private ProgressManager m_ProgressManager;
        #endregion

        #region Methods to override
        /// <summary>
        /// Called when ApplicationBase.Start is called.
        /// </summary>
        /// <param name="commandLine">The command line</param>
        public abstract void OnStart([NotNull] CommandLineInterpreter commandLine);

        /// <summary>
        /// Interpret application arguments.
        /// </summary>
        /// <param name="args">An array of string argument which to interpret for this application.</param>
        /// <returns>A commandline interpreter</returns>
        public abstract CommandLineInterpreter OnInterpretArgs(string[] args);

        /// <summary>
        /// Initialize dependent configuration.
        /// </summary>
        /// <returns>True if configuration is OK to continue, else false</returns>
        public abstract bool OnInitConfiguration();

        public abstract IDataManager OnCreateDataManager();

        public abstract ConfigurationBase Configuration { get; }
        #endregion

        #region Version
        protected virtual Version GetApplicationVersion()
        {
            var assembly = Assembly.GetEntryAssembly();
            if (null != assembly) {
                var assemblyName = assembly.GetName();
                return assemblyName.Version;
            }
            return new Version();
        }

        public static Version ApplicationVersion
        {
            get
            {
                var app = Instance;
                return app?.GetApplicationVersion() ?? new Version();
            }
        }

        protected virtual DateTime GetApplicationBuildDateTime()
        {
            var assembly = Assembly.GetEntryAssembly();
            if (null != assembly) {
                return GetBuildDateTime(assembly);
            }
            return new DateTime();
        }

        public static DateTime ApplicationBuildDateTime
        {
            get
            {
                var app = Instance;
                return app?.GetApplicationBuildDateTime() ?? new DateTime();
            }
        }
        #endregion

        public virtual IProgressManager ProgressManager
        {
            get
            {
                if (m_ProgressManager == null) {
                    m_ProgressManager = new ProgressManager();
                }

                return m_ProgressManager;
            }
        }

        public static ApplicationCategory ApplicationCategory { get; protected set; }

        #region Constructors and de-constructors
        /// <summary>
        /// Called by the derived class constructor.
        /// </summary>
        protected ApplicationBase()
        {
            // This is a virtual call from the base constructor, so the override runs before the
            // derived constructor body; a null result aborts construction before the static
            // instance is set.
            m_DataManager = OnCreateDataManager();
            if (m_DataManager == null) {
                throw new InvalidOperationException("No DataManager!");
            }

            // Set before the managers are built, so code reached from here through Instance
            // already sees this object.
            m_Application = this;

            m_CancelHandlers = new List<ICancelHandler>();

            m_InteractionManager = new InteractionManager();
            m_FsmManager = new FsmManager();
            m_FsmInteractionManager = new FSMInteractionManager(m_FsmManager, m_InteractionManager);
            m_ToolManager = new ToolManager();

            m_ActionManager = new ActionManager();
            m_ActionCreator = new ActionCreator(m_ActionManager);

            // Static action methods such as Exit are registered here, once per application object.
            m_ActionCreator.MakeActionsFromClass(typeof(ApplicationBase));

            m_MainForm = OnCreateMainForm();

            // Captures the dispatcher of the constructing thread, so the object must be created on
            // the UI thread.
            m_MainThreadDispatcher = Dispatcher.CurrentDispatcher;

            m_LayoutLoaded = false;

            // The tool manager is the first cancel handler; others are placed by priority relative
            // to it.
            RegisterCancelHandler(m_ToolManager);

            // Action state is refreshed whenever the message loop goes idle.
            System.Windows.Forms.Application.Idle += ApplicationIdle;
        }
        #endregion

        private void ApplicationIdle(object sender, EventArgs e)
        {
            // Mono raises Idle from every thread's message loop (a progress dialog's own thread too), where
            // .NET raises it on the thread that subscribed: action state is the main thread's.
            if (!m_MainThreadDispatcher.CheckAccess())
            {
                return;
            }
            PerformActionUpdate();
        }

        private void PerformActionUpdate()
        {
            // While a progress operation runs, no update is done and the timestamp is not
            // advanced, so the next suggested update is not throttled.
            if (!ProgressManager.ProgressActive) {
                ActionManager.Update();
                m_LastActionUpdate = System.Environment.TickCount;
            }
        }

        /// <summary>
        /// Called by anyone to request to perform timed ActionUpdate from somewhere not covered by idle
        /// The purpose is to make better perceived performance, but without overloading the GUI
        /// </summary>
        public bool SuggestTimedActionUpdate()
        {
            var newtime = System.Environment.TickCount;

            // TickCount is in milliseconds and the subtraction also works after it wraps; for
            // example a last update at 10000 and a current value of 10500 gives 500, which is
            // under 700, so the call is skipped.
            if (newtime - m_LastActionUpdate < 700) {
                return false;
            }

            PerformActionUpdate();

            return true;
        }

        #region Properties
        public Form MainForm => m_MainForm;

        public Dispatcher MainThreadDispatcher => m_MainThreadDispatcher;

        public void InitUserInterfaceDriver()
        {
            var driver = OnCreateUserInterfaceDriver(UI);
            driver?.InitializeDriver();
        }

        public static ApplicationBase Instance => m_Application;

        public static IDataManager DataManager
        {
            get
            {
                if (Instance != null) {
                    return Instance.InternalDataManager;
                }

                // Throws when no application object exists, rather than returning null.
                throw new ArgumentException("No application object created!!");
            }
        }

        public static AccessManagement.IAccessManager AccessManager => AccessManagement.AccessManagerBase.Instance;

        /// <summary>
        /// Returns whether the application is licensed.
        /// </summary>
        public bool IsLicensed
        {
            get
            {
                // Any reflection failure, a missing type or property, or a null instance all count
                // as unlicensed.
                try {
                    const string propertyName = "IsLicensed";

                    // Use reflection instead to avoid hard dependency on AccessManager (AccessManagerBase really has no way of knowing)
                    var assembly = AccessManager.GetType().Assembly;
                    // Looks up the type by its simple name only, in the assembly that defines the
                    // access manager instance; the first match is used.
                    var classType = assembly.DefinedTypes.Where(t => t.Name == "AccessManager").FirstOrDefault();
                    if (classType != null) {

                        var propertyInfo = classType.GetProperty("Instance");
                        if (propertyInfo != null) {
                            var value = propertyInfo.GetValue(null);
                            if (value != null) {
                                var pi = classType.GetProperty(propertyName);
                                if (pi != null) {
                                    var r = pi.GetValue(value);
                                    // Convert.ToBoolean turns a null value into false.
                                    return Convert.ToBoolean(r);
                                }
                            }
                        }
                    }
                    return false;
                }
                catch (Exception) {
                    return false;
                }
            }
        }

        internal IDataManager InternalDataManager => m_DataManager;

        public ActionManager ActionManager => m_ActionManager;

        public ActionCreator ActionCreator => m_ActionCreator;

        public ToolManager ToolManager => m_ToolManager;

        public InteractionManager InteractionManager => m_InteractionManager;

        public FsmManager FsmManager => m_FsmManager;

        public FSMInteractionManager FsmInteractionManager => m_FsmInteractionManager;
        #endregion

        #region Public methods
        /// <summary>
        /// Main entry point for the startup of the application.
        /// </summary>
        /// <returns>Returns true if the application was successfully started, else false.</returns>
        public bool Start(string[] args)
        {
            try {
                m_Log.InfoFormat("Arguments to interpret: {0}", string.Join(", ", args));
                // Checked before parsing the arguments, because the cancel button and UI manager
                // are later bound to this form.
                if (m_MainForm == null) {
                    throw new NullReferenceException("MainForm is null!");
                }

                CommandLine = OnInterpretArgs(args);

                // PATH must be extended before configuration is initialised, so native libraries
                // loaded from then on can be found.
                SetEnvironmentPaths();

                // A false result ends startup quietly, without the error dialog.
                if (!OnInitConfiguration()) {
                    return false;
                }
            }
            catch (Exception e) {
                // Any exception from parsing the arguments, setting paths or initialising
                // configuration is shown to the user, and startup returns false.
                string txt = "Novapoint DCM failed to start! Check configuration.. or contact support with the details below" + System.Environment.NewLine;
                txt += "Use CTRL-C to copy text to clipboard"+System.Environment.NewLine;
                
                txt += System.Environment.NewLine;
                txt += "Details:"+System.Environment.NewLine;

                txt += e;
                MessageBox.Show(txt, "Novapoint DCM", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            m_Log.InfoFormat("CurrentUICulture is '{0}' ({1})", CultureInfo.CurrentUICulture, CultureInfo.CurrentUICulture.DisplayName);
            m_Log.InfoFormat("CurrentCulture is '{0}' ({1})", CultureInfo.CurrentCulture, CultureInfo.CurrentCulture.DisplayName);
            if (Environment != null) {
                m_Log.InfoFormat("CurrentConfig is '{0}'", Environment.CountryCode);
            }
            m_Log.InfoFormat(".NET Framework version {0}", GetNetFrameworkVersionInstalledFromRegistry());
            


            // The UI manager must exist before the driver is created and before actions are
            // collected from UI and its WindowManager.
            InitUserInterfaceManager();
            InitUserInterfaceDriver();
            
            m_ActionCreator.MakeActionsFromObject(UI);
            m_ActionCreator.MakeActionsFromObject(UI.WindowManager);

            // The form's cancel button, and so the Escape key, is routed to the registered cancel
            // handlers.
            m_MainForm.CancelButton = new CancelController(this);

            SetAppSecurity();

            // Logging has to be configured by now, because only rolling file appenders already in
            // the first repository are collected.
            AppenderFiles = GetRollingFileAppenders(true);
            m_Log.DebugFormat("Current file appenders: {0}", string.Join<FileInfo>(",", AppenderFiles));

            OnStart(CommandLine);

            return true;
        }
        #endregion

        #region Private methods

        private static string GetNetFrameworkVersionInstalledFromRegistry()
        {
            try {
                // Reads the 32-bit registry view of the .NET 4.x setup key; a missing key or a
                // missing Release value gives the "not detected" text.
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\")) {
                    if (ndpKey?.GetValue("Release") != null) {
                        // The direct cast throws if Release is not a DWORD, and the catch below
                        // then falls back to the CLR version.
                        var releaseKey = (int)ndpKey.GetValue("Release");
                        return $"{CheckFor45PlusVersion(releaseKey)} [{releaseKey}]";
                    }

                    return ".NET Framework Version 4.5 or later is not detected.";
                }
            }
            catch (Exception e) {
                m_Log.Warn("Exception getting NET Framework version from registry!", e);
                return System.Environment.Version.ToString();
            }
        }

        private static string CheckFor45PlusVersion(int releaseKey)
        {
            // Thresholds are checked from highest to lowest, so each release key maps to the
            // newest version whose minimum it reaches.
            if (releaseKey >= 528040)
                return "4.8 or later";
            if (releaseKey >= 461808)
                return "4.7.2";
            if (releaseKey >= 461308)
                return "4.7.1";
            if (releaseKey >= 460798)
                return "4.7";
            if (releaseKey >= 394802)
                return "4.6.2";
            if (releaseKey >= 394254)
                return "4.6.1";
            if (releaseKey >= 393295)
                return "4.6";
            if (releaseKey >= 379893)
                return "4.5.2";
            if (releaseKey >= 378675)
                return "4.5.1";
            if (releaseKey >= 378389)
                return "4.5";
            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.

            return "No 4.5 or later version detected";

        }

        /// <summary>
        /// Set up whatever needs doing for the 'default' object services
        /// </summary>
        public IService GetService(string classID)
        {
            return ServiceManager.Instance.GetService(classID);
        }

        public IService GetService(Type type)
        {
            return ServiceManager.Instance.GetService(type);
        }

        public int NumServices => ServiceManager.Instance.NumServices;

        public ReadOnlyCollection<Type> ServiceTypes => ServiceManager.Instance.ServiceTypes;

        public virtual IUndoSupport DefaultUndoSupport => null;

        /// <summary>
        /// Returns the default clipboard support
        /// </summary>
        public virtual IClipboardSupport DefaultClipboardSupport => null;

        /// <summary>
        /// Returns the default delete support
        /// </summary>
        public virtual IDeleteSupport DefaultDeleteSupport => null;

        public virtual ISelectItemSupport DefaultSelectItemSupport => null;

        public bool LoadConfiguration(string filename)
        {
            var reader = new Cyvovo.Core.Application.Configuration.ApplicationConfigReader();
            return reader.Load(filename);
        }

        /// <summary>
        /// Reads and parses a Application Layout XML document from the specified path.
        /// You will have an official application menu and add any extensions to it
        /// using <see cref="Extensions.ExtensionManager">Extension managers</see>.
        /// </summary>
        /// <param name="filename">The path to the configuration XML file to parse.</param>
        public void LoadApplicationLayout(string filename)
        {
            Cyvovo.Core.Application.Configuration.ApplicationLayoutReader.LoadApplicationLayout(filename);
        }

        /// <summary>
        /// Reads and parses a SA Layout XML document from the specified path.
        /// </summary>
        /// <param name="filename">The path to the configuration XML file to parse.</param>
        public void LoadLayout(string filename)
        {
            // Only the first call loads a layout; later calls are ignored until the application
            // restarts.
            if (!m_LayoutLoaded) {
                Cyvovo.Core.Application.Configuration.ApplicationLayoutReader.Load(filename);

                m_Log.Debug("Loading layout file: " + filename);

                m_LayoutLoaded = true;
            }
        }

        public void SaveLayout(string filename)
        {
            // Saving is skipped unless a layout was loaded, so an unloaded state never overwrites
            // a layout file.
            if (m_LayoutLoaded) {
                Cyvovo.Core.Application.Configuration.ApplicationLayoutWriter.Write(filename);
            }
            else {
                m_Log.Debug($"Layout never loaded - skipped saving");
            }
        }

        /// <summary>
        /// The default returns null, which makes Start fail; a concrete application must override
        /// it.
        /// </summary>
        protected virtual Form OnCreateMainForm()
        {
            return null;
        }
        #endregion

        #region Actions
        [ActionMethod("E&xit", "Closes the application")]
        
        public static void Exit()
        {
            // Throws if no application instance or main form exists.
            Instance.MainForm.Close();
        }
        
        [ActionMethod("E&xit", "Closes the application")]
        public static void ExitFromBackstage()
        {
            // Close is queued on the form's thread, so it runs after the current handler has
            // returned.
            Instance.MainForm.BeginInvoke(new System.Action(()=>{Instance.MainForm.Close();}));
        }
        #endregion

        #region Cancellation
        public void RegisterCancelHandler(ICancelHandler cancelHandler)
        {
            if (cancelHandler != null) {
                // A handler that is already registered is ignored, even if its priority has
                // changed since.
                if (!m_CancelHandlers.Contains(cancelHandler)) {
                    var pri = cancelHandler.Priority;
                    // The list stays sorted by ascending priority, and a new handler goes after
                    // those with equal priority; for example, adding priority 5 to [1, 5, 9]
                    // inserts it before 9.
                    var index = m_CancelHandlers.FindIndex(handler => handler.Priority > pri);
                    if (-1 == index) {
                        m_CancelHandlers.Add(cancelHandler);
                    }
                    else {
                        m_CancelHandlers.Insert(index, cancelHandler);
                    }
                }
            }
            else {
                throw new ArgumentNullException(nameof(cancelHandler));
            }
        }

        public void UnregisterCancelHandler(ICancelHandler cancelHandler)
        {
            if (cancelHandler != null) {
                m_CancelHandlers.Remove(cancelHandler);
            }
            else {
                throw new ArgumentNullException(nameof(cancelHandler));
            }
        }

        public bool ProcessCancel()
        {
            // Only the first handler in priority order with something to cancel is invoked for
            // each request.
            foreach (var cancelHandler in m_CancelHandlers) {
                if (cancelHandler.AnythingToCancel) {
                    cancelHandler.Cancel();
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// The cancel handler is the escape key.
        /// </summary>
        private class CancelController : IButtonControl
        {
            private readonly ApplicationBase m_Owner;

            public CancelController(ApplicationBase owner)
            {
                if (owner != null) {
                    m_Owner = owner;
                }
                else {
                    throw new ArgumentNullException(nameof(owner));
                }
            }

            public DialogResult DialogResult {
                get {
                    return DialogResult.None;
                }
                set {
                }
            }

            public void NotifyDefault(bool value)
            {
            }

            public void PerformClick()
            {
                m_Owner.ProcessCancel();
            }
        }

        private void InitUserInterfaceManager()
        {
            m_UiManager = new UiManager(m_MainForm);
        }

        private static void SetAppSecurity()
        {
            AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
            // The trust identity is bound to the fixed name "Quadri.exe", not to the running
            // executable.
            AppDomain.CurrentDomain.SetupInformation.ApplicationTrust = new System.Security.Policy.ApplicationTrust(new ApplicationIdentity("Quadri.exe"));
        }

        private void SetLogger([NotNull] CommandLineInterpreter commandline)
        {
            if (commandline == null) {
                throw new ArgumentNullException(nameof(commandline));
            }

            GlobalContext.Properties["ProductVersion"] = System.Windows.Forms.Application.ProductVersion;

            // Precedence is the "Logger" app setting first, then the log file given on the command
            // line, then a UTF-8 file appender built in code.
            var loggerConfig = ConfigurationManager.AppSettings["Logger"];
            if (loggerConfig != null) {
                var filename = EnvironmentBase.BuildFilename(loggerConfig);
                // All three branches configure only the first log4net repository.
                ILoggerRepository repository = LogManager.GetAllRepositories()[0];
                log4net.Config.XmlConfigurator.Configure(repository, new FileInfo(filename));
                m_Log.DebugFormat("Using .config logger [{0}]", filename);
                return;
            }

            if (!string.IsNullOrEmpty(commandline.LogFilename)) {
                ILoggerRepository repository = LogManager.GetAllRepositories()[0];
                log4net.Config.XmlConfigurator.Configure(repository, new FileInfo(commandline.LogFilename));
                m_Log.DebugFormat("Using logger from args [{0}]", commandline.LogFilename);
                return;
            }

            // The default log goes to the user data path, plus the configuration base folder when
            // one exists, and is named after the executable; for example, "App.exe" logs to
            // "App.exe.log".
            var logPath = EnvironmentBase.UserDataPath + "\\";
            if (Configuration is IConfigurationFileManager configurationFileManager) {
                logPath = logPath + configurationFileManager.ConfigurationBaseFolder + "\\";
            }

            var executableName = new FileInfo(System.Windows.Forms.Application.ExecutablePath).Name;

            var fileAppender = new FileAppender() {
                Encoding = System.Text.Encoding.UTF8,
                Layout = new PatternLayout("%date{ISO8601} %-5level [%2thread] %-50.50logger - %message%newline"),
                File = logPath + executableName + ".log"
            };

            ILoggerRepository iRepository = LogManager.GetAllRepositories()[0];
            log4net.Config.BasicConfigurator.Configure(iRepository, fileAppender);
            m_Log.Debug("Using logger from code");
        }

        public static List<FileInfo> AppenderFiles { get; private set; }

        private static List<FileInfo> GetRollingFileAppenders(bool includePreviousLogs = false)
        {
            var fileAppenders = new List<FileInfo>();
            
            ILoggerRepository repository = LogManager.GetAllRepositories()[0];

            foreach (var rfa in repository.GetAppenders().OfType<RollingFileAppender>()) {
                fileAppenders.Add(new FileInfo(rfa.File));
                if (includePreviousLogs) {
                    // Backups are probed as File.1 up to File.MaxSizeRollBackups, and only files
                    // that exist are listed.
                    for (int i = 1; i <= rfa.MaxSizeRollBackups; i++) {
                        var backupfilename = $"{rfa.File}.{i}";
                        if (File.Exists(backupfilename)) {
                            fileAppenders.Add(new FileInfo(backupfilename));
                        }
                    }
                }
            }

            return fileAppenders;
        }

        public static void SetEnvironmentPaths()
        {
            string path = System.Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Process);
            string nativepath = GetNativeEnvironmentPaths();
            // Native paths are placed before the existing PATH so they are searched first. Each
            // call prepends them again.
            string newVal = nativepath + path;
            System.Environment.SetEnvironmentVariable("PATH", newVal, EnvironmentVariableTarget.Process);
        }

        private static string GetNativeEnvironmentPaths()
        {
            string config = ConfigurationManager.AppSettings["NativePaths"];
            if (config is null) {
                return string.Empty;
            }

            var windowsDirectorySeparator = Path.DirectorySeparatorChar.ToString();
            var alternativeDirectorySeparator = Path.AltDirectorySeparatorChar.ToString();

            // locate root/path where the running assembly exists
            var currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Relative entries resolve against the parent of the folder holding this assembly, not
            // the assembly folder itself.
            currentPath = Path.GetDirectoryName(currentPath) + windowsDirectorySeparator;

            var nativePath = string.Empty;
            foreach (string item in config.Split(';')) {
                string entry = item.Trim();
                if (!string.IsNullOrEmpty(entry)) {
                    // An entry without a drive letter at index 1 is treated as relative, and one
                    // leading separator is dropped; for example, with a root "C:\App\" both "\bin"
                    // and "bin" become "C:\App\bin".
                    if (entry.Length < 2 || entry[1] != ':') {
                        if (entry.StartsWith(windowsDirectorySeparator) || entry.StartsWith(alternativeDirectorySeparator)) {
                            entry = currentPath + entry.Substring(1);
                        }
                        else {
                            entry = currentPath + entry;
                        }
                    }

                    // Ensure correct (window) separator and no duplicate of these..
                    entry = entry.Replace(alternativeDirectorySeparator, windowsDirectorySeparator);
                    // Repeated until no doubled separator is left, so "a\\\b" collapses to "a\b".
                    while (entry.Contains(windowsDirectorySeparator + windowsDirectorySeparator)) {
                        entry = entry.Replace(windowsDirectorySeparator + windowsDirectorySeparator, windowsDirectorySeparator);
                    }

                    // Check if path exists, if true we add it to native paths
                    if (Directory.Exists(entry)) {
                        // Each kept entry ends with ";", so the result joins directly in front of
                        // the old PATH.
                        nativePath = nativePath + entry + ";";
                    }
                }
            }
            m_Log.Debug("NativePath updated; " + nativePath);

            return nativePath;
        }
        #region Properties
        public UiManager UI => m_UiManager;

        public static ModelSet CurrentModelSet => DataManager.CurrentModelSet;

        public CommandLineInterpreter CommandLine { get; protected set; }

        public EnvironmentBase Environment {
            get => m_Environment;
            set {
                m_Environment = value;
                // Only the calling thread's UI culture is changed, but the default culture for new
                // threads is also set from the UI culture. A null value throws after the field has
                // already been assigned.
                Thread.CurrentThread.CurrentUICulture = value.UiCulture;
                CultureInfo.DefaultThreadCurrentCulture = value.UiCulture;
            }
        }

        #endregion

        #region Static members ...
        #region Helper functions to change DefaultThreadCurrentUICulture
        /// <summary>
        /// Writes the CLR's private default UI culture field through reflection; two field names
        /// are tried, and a failure on either is only logged.
        /// </summary>
        private static void SetDefaultCulture(CultureInfo culture)
        {
            var type = typeof(CultureInfo);

            try {
                type.InvokeMember(
                    "s_userDefaultUICulture",
                    BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static,
                    null,
                    culture, new object[] { culture });
            }
            catch (Exception e) {
                m_Log.Error(e);
            }

            try {
                type.InvokeMember(
                    "m_userDefaultUICulture",
                    BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Static,
                    null,
                    culture, new object[] { culture });
            }
            catch (Exception e) {
                m_Log.Error(e);
            }
        }
        #endregion

        public static IUserLog GetUserLogger(Type type)
        {
            if (type == null) {
                // ReSharper disable once PossibleNullReferenceException
                return UserLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            }

            return UserLogManager.GetLogger(type);
        }

        IUserLog IUserLoggerProvider.GetUserLogger(Type type)
        {
            return GetUserLogger(type);
        }

        public DebugSettingsBase DebugSettings { get; set; }

        public ObjectInfoProvider ObjectInfoProvider => m_ObjectInfoProvider;

        public StationEquationProvider StationEquationProvider => m_StationEquationProvider;

        public string Title {
            get => m_Title;
            set {
                if (value == m_Title) {
                    return;
                }

                m_Title = value;
                UpdateTitle();
            }
        }

        public string ProjectTitle {
            get => m_ProjectTitle;
            set {
                if (value == m_ProjectTitle) {
                    return;
                }

                m_ProjectTitle = value;
                UpdateTitle();
            }
        }

        public virtual bool IsConsoleApplication => false;

        public bool FormShown {
            get => m_FormShown;
            set {
                m_FormShown = value;
                // The title is applied only once the form has been shown, so setting Title or
                // ProjectTitle earlier is held until then.
                UpdateTitle();
            }
        }

        protected virtual void UpdateTitle()
        {
            if (m_MainForm != null && FormShown) {
                if (m_MainForm.InvokeRequired) {
                    // Invoke blocks the calling thread until the UI thread has set the title.
                    m_MainForm.Invoke(new MethodInvoker(SetMainFormTitle));
                }
                else {
                    SetMainFormTitle();
                }
            }
        }

        private void SetMainFormTitle()
        {
            // For example, a project "Road A" and title "Designer" give "Road A - Designer"; with
            // no project, only the title is shown.
            m_MainForm.Text = string.IsNullOrEmpty(m_ProjectTitle) ? m_Title : m_ProjectTitle + " - " + m_Title;
        }
        #endregion

        private static DateTime GetBuildDateTime(Assembly assembly)
        {
            // Just verify that the assembly is a file 
            // (i.e not an assembly in the GAC or alike)
            string fileName = assembly.Location;
            if (File.Exists(fileName)) {
                // Locate the structure within 
                // the assembly file (.dll or .exe)
                byte[] bytes = new byte[System.Math.Max(Marshal.SizeOf(typeof(ImageFileHeader)), 4)];
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    // Set the datastream position to the location of the 
                    // pointer to the portable header.
                    stream.Position = 60;

                    // Read the pointer to the portable header.
                    stream.Read(bytes, 0, 4);

                    // Set the datastream to the start of the portable header.
                    stream.Position = BitConverter.ToUInt32(bytes, 0);

                    // Start of the portable header.
                    stream.Read(bytes, 0, 4);

                    // End of the portable header.
                    stream.Read(bytes, 0, bytes.Length);
                }

                // Transfer of the structure from the array of 
                // bytes to an object structure.
                // Alloc creates new objects of the specified type.
                GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
                try {
                    ImageFileHeader header = (ImageFileHeader)Marshal.PtrToStructure(
                        handle.AddrOfPinnedObject(),
                        typeof(ImageFileHeader)
                        );

                    // TimeDateStamp counts seconds since 1970-01-01 UTC, and one second is
                    // 10,000,000 ticks; for example, a stamp of 86400 gives 1970-01-02 before
                    // conversion to local time.
                    return TimeZone.CurrentTimeZone.ToLocalTime(
                        new DateTime(1970, 1, 1) +
                        new TimeSpan(header.TimeDateStamp * 10000000L)
                        );
                }
                finally {
                    handle.Free();
                }
            }
            // When the assembly has no file on disk, the default DateTime is returned.
            return new DateTime();
        }

        /// <summary>
        /// This structure is needed to get information about the assembly 
        /// without loading the system.
        /// It will transferred to the buffer and will point on the portable header's structure.
        /// </summary>
        private struct ImageFileHeader
        {
            public UInt16 Machine;
            public UInt16 NumberOfSections;
            public UInt32 TimeDateStamp;
            public UInt32 PointerToSymbolTable;
            public UInt32 NumberOfSymbols;
            public UInt16 SizeOfOptionalHeader;
            public UInt16 Characteristics;
        }

        protected virtual UiDriver OnCreateUserInterfaceDriver(UiManager uiManager)
        {
            return null;
        }
    }
}
