using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using log4net;
using log4net.Layout;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Licensing;
using Cyvovo.Novapoint.Forms;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.Communication;
using Cyvovo.Novapoint.Toolkits;
using Cyvovo.Core.AccessManagement;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.Configuration;
using Cyvovo.Core.UI.Progress;
using Divelements.SandDock;
using Cyvovo.Novapoint.Service;


namespace Cyvovo.Novapoint
{
    public class NovapointProfesional : Novapoint
    {
        private ApplicationType m_ApplicationType = ApplicationType.StandAlone;

        public static readonly int ApplicationID = 1010;

        public NovapointProfesional(NovapointLicense license, NovapointEnvironment environment)
        {
            this.NovapointLicense = license;
            this.Environment = environment;
            ApplicationBase.ApplicationCategory = ApplicationCategory.Professional;
            this.QuadriForWindowsForm.Icon = Resources.Appl_Icon_48_24_16;
        }

        
        /// <summary>
        /// Gets the object representing this running instance of Novapoint
        /// </summary>
        public new static NovapointProfesional Instance
        {
            // This is null when the running application is some other edition, for example the
            // viewer.
            get { return ApplicationBase.Instance as NovapointProfesional; }
        }

        public static bool ServerMode
        {
            // This is true only after InitializeServer has created the server. Calling it when
            // Instance is null throws.
            get { return Instance.Server != null; }
        }

        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static void ClientConnectionChanged(object sender, EventArgs e)
        {
            m_Log.Debug("Client connection changed");
            NovapointServer.ClientConnectionEventArgs eventArgs = e as NovapointServer.ClientConnectionEventArgs;
            if (eventArgs != null)
            {
                m_Log.DebugFormat(
                    "Client connection changed [id:{0}, pid:{1}, status:{2}]",
                    eventArgs.Client.Id,
                    eventArgs.Client.Pid,
                    eventArgs.Status);

                // Statuses other than Connected and Disconnected skip both branches, but the
                // status bar count below is still refreshed.
                switch (eventArgs.Status)
                {
                    case ConnectedClient.ClientConnectionStatus.Connected:
                        //Write to analytics report
                        AnalyticsHelper.InitiateConnectedClientReport(eventArgs.Client.ProcessName);
                        break;

                    case ConnectedClient.ClientConnectionStatus.Disconnected:

                        // client has disconnected -> release lock on tasks
                        var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
                        if (model != null)
                        {
                            // Locks are keyed by the client's process id, so every lock held by
                            // that process is released, not only the locks from this connection.
                            model.TaskLocks.ReleaseAllFromClient(eventArgs.Client.Pid);
                            m_Log.DebugFormat("All task locks removed for client '{0}'", eventArgs.Client.Pid);
                        }

                        // The AutoCAD flags are reset only when the process that left is the one
                        // recorded as AutoCAD. Any other client disconnecting leaves the AutoCAD
                        // status untouched.
                        if (AutoCAD != null && AutoCAD.PID == eventArgs.Client.Pid)
                        {
                            // same client disconnected - clear flags
                            AutoCAD.PID = 0;

                            // The event may arrive off the UI thread, so the status bar change is
                            // marshalled onto the main form. This line assumes MainForm is
                            // non-null, unlike the guarded update below.
                            ApplicationBase.Instance.MainForm.BeginInvoke(
                                new Action(
                                    SetStatusbarAutoCadModeNotStarted));
                        }

                        break;
                }
            }

            // update statusbar (ensure it's created!)
            if ((Instance.MainForm != null) &&
                (Instance.UI != null) && (Instance.UI.StatusbarManager.Statusbar != null))
            {
                // make sure the code executes on the main thread or an error will be thrown
                ApplicationBase.Instance.MainForm.BeginInvoke(
                    new Action(SetStatusbarStatusConnected));
            }


        }
        /// <summary>
        /// Method to invoke on the closing of Novapoint via quadri (trouble shooting Openaccess issue)
        /// </summary>
        /// <remarks>slightly different from the normal closing. We have to close proxy connection and so without the openaccess closing it will
        /// hang</remarks>
        private static void ApplicationExit()
        {
            if (ApplicationBase.Instance.MainForm != null)
            {
                m_Log.Info("Calling MainForm.Close");
                ApplicationBase.Instance.MainForm.Close();
            }
            else
            {
                m_Log.Warn("Failed to get MainForm - Unable to complete application exit");
            }
        }

        /// <summary>
        /// Tries to start a TCP socket server on any available port.
        /// </summary>
        /// <returns>True if a port was found, false if none of the tested 
        /// ports were available for listening.</returns>
        bool StartServerTryListeningToAvailablePorts()
        {
            var portCandidates = NovapointServer
                                     .FindAvailablePorts()
                                     .ToArray();

            //Try to start a server on five of the available ports,
            //or as many that are available, whichever is smaller,
            //If no TCP sockets could be created, return false.
            for (int i = 0; i < 5 && i < portCandidates.Length; i++)
            {
                var tryPort = portCandidates[i];
                if (Server.Start(tryPort))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Displays a dialog for entering a manually selected port and tries to use that port for 
        /// a incoming connections on that port. 
        /// </summary>
        /// <returns></returns>
        bool StartServerUsingPortFromUser()
        {
            bool created = false;
            // This loop keeps reopening the dialog until Server.Start accepts the entered port.
            // Cancelling is the only other way out, and it shows the failure message and returns
            // false.
            while (!created)
            {
                PortSelectionForm portSelectionForm = new PortSelectionForm();
                portSelectionForm.TopMost = true;
                if (DialogResult.OK == portSelectionForm.ShowDialog())
                {
                    created = Server.Start(portSelectionForm.Port);
                }
                else
                {
                    VnMessageBox.Show(Resources.InitializeServerFailed);
                    break;
                }
            }
            return created;
        }

        internal override void InitializeServer(NovapointCommandLineInterpreter npCommandline)
        {
            // A missing command line counts as the no-server case. The application type then stays
            // StandAlone.
            if (npCommandline == null || npCommandline.NoServer)
            {
                return;
            }

            try
            {
                // The type is set to Server before the start is attempted, so it stays Server even
                // if every start attempt fails or throws.
                m_ApplicationType = ApplicationType.Server;
                Server = new NovapointServer();
                // Handlers are attached before starting so the first status change raised by Start
                // is not missed.
                Server.ClientConnectionChanged += ClientConnectionChanged;
                Server.ServerStatusChanged += ServerStatusChanged;

                var didSucceed = StartServer();
                if (didSucceed)
                {
                    //disable QuadriForWindowsForms StartDCMProcess (AutoCAD) when NovapointProfesional is started
                    WindowsRegistryHandler.SetDCMConnect(1, Server.Port);
                }
                else
                {
                    m_Log.Warn("Server could not start!");
                }
            }
            catch (Exception ex)
            {
                m_Log.Error("Failed to start Server!", ex);
                // The exception path shows the failure dialog. The path where StartServer returns
                // false only logs a warning, except when the user cancels the port dialog, which
                // shows its own message.
                VnMessageBox.Show(Resources.InitializeServerFailed);
            }
        }

        /// <summary>
        /// Tries to create a server by 1) configuring the TCP server with the port from the registry,
        /// 2) Test if port is available (asynchronous listening), 3) Start listening, 4) Handle fail by
        /// displaying a dialog asking the user for a (hopefully) valid port, or return false indicating
        /// the failure to initialize a server.
        /// </summary>
        /// <returns>true if server was initialized and is listening, otherwise false.</returns>
        private bool StartServer()
        {
            m_Log.DebugFormat("Starting server using port {0} from windows registry.", WindowsRegistryHandler.DcmConnectPort);
            // The configured port is tried first. Auto-discovery and then the user dialog are used
            // only as fallbacks, in that order.
            var didSucceed = Server.Start(NovapointConfiguration.GetServerConfigFile(), WindowsRegistryHandler.DcmConnectPort);
            if (didSucceed)
            {
                return true;
            }
            
            if (StartServerTryListeningToAvailablePorts())
            {
                return true;
            }

            return StartServerUsingPortFromUser();
            
        }

        /// <summary>
        /// Gets the way how the application currently beeing used....either without Server 
        /// or AutoCad
        /// </summary>
        public ApplicationType ApplicationUsage
        {
            get { return m_ApplicationType; }
        }

        private static void SetStatusbarAutoCadModeNotStarted()
        {
            ApplicationBase.Instance.UI.StatusbarManager.Statusbar.AutoCadStatus = AutoCadMode.NotStarted;
        }

        private static void SetStatusbarStatusConnected()
        {
            // The connected flag is true whenever at least one client remains, and false once the
            // count falls to zero.
            Instance.UI.StatusbarManager.Statusbar.StatusConnected = Instance.Server.NumberOfConnectedClients != 0;
        }


        private static void ServerStatusChanged(object sender, EventArgs e)
        {
            // This is null-checked because the server can report its status before the status bar
            // has been built.
            if (Instance.UI.StatusbarManager.Statusbar != null)
            {
                Instance.UI.StatusbarManager.Statusbar.ServerStarted = Instance.Server.ServerStarted;
            }
        }

    }
}
