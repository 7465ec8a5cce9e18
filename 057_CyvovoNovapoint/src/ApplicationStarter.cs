/*
 * Starts the viewer as a stand-alone Windows Forms process. It reads the command line, sets up
 * logging and crash handling, then resolves language and configuration, going back through the
 * config switcher until both are known or the user cancels. With an environment in hand, it opens
 * a license that lives for the whole run and initializes access management. It then activates the
 * Sand controls, registers DevExpress skins and runs the main form until it closes. Unhandled
 * terminating exceptions are logged and, outside smoke-test mode, shown in a report dialog before
 * sign-out and a forced kill.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Novapoint.AccessManagement;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Forms.ErrorReport;
using Cyvovo.Beldalio.Forms.ErrorReport;

using log4net;
using System.IO;

using Cyvovo.Core.Application;
using System.Diagnostics;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Class which starts the application and logic based on command line interpretter result
    /// </summary>
    static class ApplicationStarter
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static System.Threading.Mutex m_SingleInstance;

        [STAThread]
        static void Main(string[] args)
        {
            // Arguments are parsed first so that the SmokeTest flag is known when the native
            // exception handler is installed.
            NovapointCommandLineInterpreter interpreterResult = Novapoint.ReadArgs(args);
            SetLogger();
            SetUnhandledExceptionEventHandler();
            NativeExceptionHandler.SetupExceptionHandler(interpreterResult.SmokeTest);//need setup before everything.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);

            NovapointEnvironment environment;

            bool restartConfigSwitcher;
            // GetEnvironment returns null while language or configuration is still empty. In that
            // case the user is sent to the config switcher, and the registry is read again on the
            // next pass.
            do
            {
                environment = GetEnvironment(interpreterResult, Novapoint.GetNpAcadVersion());
                if (environment == null)
                {
                    m_Log.Debug(Properties.Resources.StartingConfigSwitcher);
                    MessageBox.Show(Properties.Resources.SetConfigAndRestart,
                        Properties.Resources.NovapointViewerTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    // A result of 1 means the user cancelled, so Main returns before any license
                    // is created.
                    if (Novapoint.StartConfigSwitcher(true) == 1)
                    {
                        // Started config switcher -> Cancel was pushed
                        m_Log.Info("Canceled from config switcher");
                        return;
                    }
                    restartConfigSwitcher = true;
                }
                else
                {
                    restartConfigSwitcher = false;
                }
            } while (restartConfigSwitcher);

            // The loop only exits with a non-null environment. The using block disposes the
            // license once the message loop ends or Start fails.
            using (var license = new Cyvovo.Novapoint.Core.Licensing.NovapointLicense(NovapointViewer.ApplicationID, environment.NovapointLicenseMode, args))
            {

                // Access management is set up from the license and environment before the viewer
                // object is built.
                NovapointAccessManagerSetup.InitAccessManager(license, environment);

                m_Log.Info("Quadri Viewer for Windows Starting...");

                ActivateSandGrid();
                ActivateSandRibbon();
                ActivateSandDock();

                // The custom skin assembly is registered before SetSkinStyle below picks a skin by
                // name.
                Assembly skinAssembly = typeof(DevExpress.UserSkins.BrimetoSkins).Assembly;
                DevExpress.Skins.SkinManager.Default.RegisterAssembly(skinAssembly);

                NovapointViewer nvApp = new NovapointViewer(license, environment);

                DevExpress.UserSkins.BonusSkins.Register();
                DevExpress.Skins.SkinManager.EnableFormSkins();
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Quadri 2020");

                // If Start returns false, no form is shown, the license is disposed and shutdown
                // is still logged.
                if (nvApp.Start(args))
                {
                    Application.Run(nvApp.MainForm);
                }

            }

            m_Log.Info("Application Shutdown OK");
        }

        /// <summary>
        /// Creating this component registers the same skin assembly that Main registers.
        /// </summary>
        public class SkinRegistration : Component
        {
            public SkinRegistration()
            {
                var skinAssembly = typeof(DevExpress.UserSkins.BrimetoSkins).Assembly;
                DevExpress.Skins.SkinManager.Default.RegisterAssembly(skinAssembly);
            }
        }

        /// <summary>
        /// Values from the registry are used unless the matching argument is non-empty. For
        /// example, registry configuration "A" with argument "B" yields "B". If the language or
        /// configuration is still empty after this, null is returned. This method also changes the
        /// caller's arguments object by setting NoAutoCad.
        /// </summary>
        private static NovapointEnvironment GetEnvironment(NovapointCommandLineInterpreter arguments, string acadVersion)
        {
            if (arguments == null) throw new ArgumentNullException(nameof(arguments));

            NovapointEnvironment environment;

            NovapointLicenseModeEnum licenseMode; string language; string currentConfig;
            Novapoint.GetEnvironmentFromRegistry(out licenseMode, out language, out currentConfig);
            // The license mode read from the registry is discarded, and ViewerOnly is always used.
            licenseMode = NovapointLicenseModeEnum.ViewerOnly; // We are in ViewerOnly
            arguments.NoAutoCad = true; // We are not in AutoCAD - ignore the nomode flag

            if (!string.IsNullOrEmpty(arguments.Language))
            {
                // Language option is specified
                language = arguments.Language;
            }

            if (!string.IsNullOrEmpty(arguments.CurrentConfig))
            {
                // Configuration option is specified
                currentConfig = arguments.CurrentConfig;
            }

            // check language & config

            if (string.IsNullOrEmpty(language) || string.IsNullOrEmpty(currentConfig))
                return null;


            environment = new NovapointEnvironment(licenseMode,
                acadVersion,
                language,
                currentConfig);
            environment.StandAlone = true; // We are hardcoded in Stand-alone mode.

            environment.EnvironmentInfo = new EnvironmentInfo(arguments.EnvironmentType);

            m_Log.Info("Starting in Quadri Viewer mode...");

            return environment;
        }

        /// <summary>
        /// Initialize the logger.
        /// </summary>
        private static void SetLogger()
        {
            // The ProductVersion property is set before configuration so that logger layouts can
            // refer to it.
            GlobalContext.Properties["ProductVersion"] = Application.ProductVersion;
            string loggerSetting = System.Configuration.ConfigurationManager.AppSettings["Logger"];
            // Without a "Logger" app setting, the log4net configuration is left as it is.
            if (loggerSetting != null)
            {
                string filename = EnvironmentBase.BuildFilename(loggerSetting);
                // The first repository returned is configured from the file that BuildFilename
                // resolves.
                var repository = LogManager.GetAllRepositories()[0];
                log4net.Config.XmlConfigurator.Configure(repository, new FileInfo(filename));
                var log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                log.InfoFormat("Setup logger with " + filename);
            }
        }

        /// <summary>
        /// Registers a handler for exceptions that nothing else catches, on any thread of this
        /// AppDomain.
        /// </summary>
        private static void SetUnhandledExceptionEventHandler()
        {
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler((sender, e) =>
                {
                    Exception ex = (Exception)e.ExceptionObject;

                    m_Log.Error($"Unhandled Exception caught [IsTerminating:{e.IsTerminating}]", ex);

                    // Exceptions that do not terminate the process are only logged.
                    if (e.IsTerminating)
                    {
                        try
                        {
                            // In smoke-test mode the process is killed at once. No dialog is
                            // shown, and the finally block never gets to sign out.
                            if (ApplicationBase.Instance?.DebugSettings?.SmokeTest == true)
                            {
                                m_Log.Info("Running in smoke test mode => killing process.");
                                Process.GetCurrentProcess().Kill();
                            }

                            // The report is shown as a modal dialog, so sign-out and the kill wait
                            // until the user closes it.
                            ExceptionReport err = new ExceptionReport(ex, "UnhandledException", DateTime.Now, ExceptionFormMode.Feedback);
                            err.Focus();
                            err.BringToFront();
                            err.ShowDialog();
                        }
                        finally
                        {
                            // even if signing out fails,
                            // we should still proceed to killing the process
                            try
                            {
                                // This runs even if building or showing the report throws.
                                // Sign-out errors are swallowed so that the kill below always
                                // happens.
                                ApplicationBase.AccessManager.SignOut(true);
                            }
                            catch (Exception)
                            {
                                // swallow this exception
                            }
                            Process.GetCurrentProcess().Kill();
                        }
                    }
                });
        }

        #region Sand compatibility
        /// <summary>
        /// The three Sand activation calls run in Main before the viewer and its controls are
        /// created.
        /// </summary>
        static void ActivateSandGrid()
        {
            Divelements.SandGrid.SandGridBase.ActivateProduct("YOUR_SANDGRID_LICENSE_KEY");
        }

        static void ActivateSandRibbon()
        {
            Divelements.SandRibbon.Ribbon.ActivateProduct("YOUR_SANDRIBBON_LICENSE_KEY");
        }

        static void ActivateSandDock()
        {
            TD.SandDock.SandDockManager.ActivateProduct("YOUR_SANDDOCK_LICENSE_KEY");
        }

        #endregion

    }
}
