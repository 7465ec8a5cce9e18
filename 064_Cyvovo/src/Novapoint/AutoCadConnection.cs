using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using log4net;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// The program's link to AutoCAD when it runs beside it (not stand-alone): AutoCAD is known by
    /// the id of its process, set when it starts or connects and cleared when it leaves. AutoCAD is
    /// started from the program named by the "AcadExecutable" application setting (acad.exe when
    /// none is set).
    /// </summary>
    internal class AutoCadConnection
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Novapoint m_Application;

        public AutoCadConnection(Novapoint application)
        {
            m_Application = application;
        }

        /// <summary>The process id of AutoCAD; 0 while none is connected.</summary>
        public int PID { get; set; }

        private static string AcadExecutable => ConfigurationManager.AppSettings["AcadExecutable"] ?? "acad.exe";

        /// <summary>True while the connected AutoCAD process runs.</summary>
        public bool IsRunning
        {
            get
            {
                var process = FindProcess();
                return process != null && !process.HasExited;
            }
        }

        /// <summary>Starts AutoCAD; its process is the connected one from then on.</summary>
        public void Startup()
        {
            if (IsRunning)
            {
                return;
            }

            StartAcad(string.Empty);
        }

        /// <summary>Opens a file in AutoCAD, starting AutoCAD with it when none runs.</summary>
        public void OpenFileInAutoCad(string filepath)
        {
            m_Log.InfoFormat("Opening '{0}' in AutoCAD", filepath);
            StartAcad($"\"{filepath}\"");
        }

        /// <summary>The connected clients by process id: AutoCAD, while it runs.</summary>
        public Dictionary<int, string> GetConnectedClients()
        {
            var clients = new Dictionary<int, string>();
            var process = FindProcess();
            if (process != null && !process.HasExited)
            {
                clients[process.Id] = process.ProcessName;
            }

            return clients;
        }

        private Process FindProcess()
        {
            if (PID == 0)
            {
                return null;
            }

            try
            {
                return Process.GetProcessById(PID);
            }
            catch (ArgumentException)
            {
                // The process has ended.
                PID = 0;
                return null;
            }
        }

        private void StartAcad(string arguments)
        {
            try
            {
                var process = Process.Start(AcadExecutable, arguments);
                if (process != null)
                {
                    PID = process.Id;
                }
            }
            catch (Win32Exception ex)
            {
                m_Log.Warn($"AutoCAD ({AcadExecutable}) could not be started for {m_Application?.Title}.", ex);
            }
        }
    }
}
