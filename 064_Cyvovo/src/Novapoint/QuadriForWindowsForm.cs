using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// The main window of the program. Its client area hosts the docked windows; the user interface
    /// driver adds the ribbon and the status bar. When loaded it reads the application
    /// configuration and the ribbon layout (the files the command line names, else the installed
    /// ones). While it is open a session file tells a later start that this session has not ended;
    /// a session file found when it is shown means the last one ended abnormally.
    /// </summary>
    public class QuadriForWindowsForm : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static Form s_Splash;

        private readonly ApplicationClientArea m_ClientArea;

        public QuadriForWindowsForm()
        {
            SuspendLayout();
            Text = Application.ProductName;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(1200, 800);
            KeyPreview = true;
            m_ClientArea = new ApplicationClientArea { Dock = DockStyle.Fill };
            Controls.Add(m_ClientArea);
            ResumeLayout(false);
        }

        /// <summary>The area the docked windows are placed in.</summary>
        public ApplicationClientArea ApplicationClientArea => m_ClientArea;

        /// <summary>The ribbon the driver added to the window; null until one is added.</summary>
        public RibbonControl Ribbon => Controls.OfType<RibbonControl>().FirstOrDefault();

        /// <summary>
        /// True when the window found the session file of an earlier session as it was shown: that
        /// session ended abnormally. Set before the handlers of <see cref="Form.Shown"/> run.
        /// </summary>
        public bool PreviousSessionEndedAbnormally { get; private set; }

        /// <summary>The file that marks a session as running.</summary>
        public static string SessionFilename => Path.Combine(NovapointConfiguration.UserConfigurationFolder, "Session.lock");

        /// <summary>Shows the title, after the project's name when a project is open.</summary>
        public void UpdateTitle(string title, string projectTitle)
        {
            Text = string.IsNullOrEmpty(projectTitle) ? title : projectTitle + " - " + title;
        }

        /// <summary>
        /// Shows the splash screen while the program starts, unless the command line turns it off.
        /// It shows the image the command line names, or the program's name; it closes when the
        /// main window is shown.
        /// </summary>
        public static void SetupSplash(NovapointCommandLineInterpreter args)
        {
            if (args == null || !args.ShowSplash || s_Splash != null)
            {
                return;
            }

            var splash = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                ClientSize = new Size(480, 280),
                BackColor = Color.White
            };

            if (!string.IsNullOrEmpty(args.SplashScreenImageFile) && File.Exists(args.SplashScreenImageFile))
            {
                var image = Image.FromFile(args.SplashScreenImageFile);
                splash.BackgroundImage = image;
                splash.BackgroundImageLayout = ImageLayout.Stretch;
                splash.ClientSize = image.Size;
            }
            else
            {
                splash.Controls.Add(new Label
                {
                    Dock = DockStyle.Fill,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Font = new Font(FontFamily.GenericSansSerif, 20F),
                    Text = Application.ProductName
                });
            }

            s_Splash = splash;
            splash.Show();
            splash.Refresh();
        }

        /// <summary>Deletes the session file, so the session counts as ended normally.</summary>
        public void RemoveSessionFile()
        {
            try
            {
                if (File.Exists(SessionFilename))
                {
                    File.Delete(SessionFilename);
                }
            }
            catch (IOException ex)
            {
                m_Log.Warn($"Could not delete the session file '{SessionFilename}'.", ex);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            var application = ApplicationBase.Instance;
            if (application != null)
            {
                var args = application.CommandLine as NovapointCommandLineInterpreter;
                var configurationFile = string.IsNullOrEmpty(args?.ApplicationConfigurationFilename)
                    ? NovapointConfiguration.ApplicationConfigurationFilename
                    : args.ApplicationConfigurationFilename;
                var layoutFile = string.IsNullOrEmpty(args?.ApplicationLayoutFilename)
                    ? NovapointConfiguration.ApplicationLayoutFilename
                    : args.ApplicationLayoutFilename;

                m_Log.InfoFormat("Loading the application configuration '{0}'", configurationFile);
                if (!application.LoadConfiguration(configurationFile))
                {
                    m_Log.ErrorFormat("The application configuration '{0}' could not be loaded.", configurationFile);
                }

                m_Log.InfoFormat("Loading the application layout '{0}'", layoutFile);
                application.LoadApplicationLayout(layoutFile);
            }

            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            if (s_Splash != null)
            {
                s_Splash.Close();
                s_Splash.Dispose();
                s_Splash = null;
            }

            var application = ApplicationBase.Instance;
            if (application != null)
            {
                application.FormShown = true;
            }

            PreviousSessionEndedAbnormally = File.Exists(SessionFilename);
            if (PreviousSessionEndedAbnormally)
            {
                m_Log.Warn($"The session file '{SessionFilename}' of an earlier session was found: it ended abnormally.");
            }

            base.OnShown(e);

            WriteSessionFile();
        }

        /// <summary>
        /// Closes the current binder first, asking to save what changed: a close the user cancels
        /// keeps the window open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!e.Cancel && ApplicationBase.Instance != null && !new FileHandlingPolicies(ServiceManager.Instance).CloseBinder())
            {
                m_Log.Info("The current binder was not closed: the main window stays open.");
                e.Cancel = true;
            }

            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            RemoveSessionFile();
        }

        private void WriteSessionFile()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(SessionFilename));
                File.WriteAllText(SessionFilename, $"{System.Diagnostics.Process.GetCurrentProcess().Id} {DateTime.Now:O}");
            }
            catch (IOException ex)
            {
                m_Log.Warn($"Could not write the session file '{SessionFilename}'.", ex);
            }
        }
    }
}
