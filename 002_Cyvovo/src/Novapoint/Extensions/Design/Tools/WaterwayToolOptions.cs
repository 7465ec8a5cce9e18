/*
 * Waterway options on the road options base, adding helpers that name the design program's
 * executable and processes.
 */
using System;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using System.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Summary description for WaterWayOptions.
    /// </summary>
    public class WaterwayToolOptions : RoadToolOptionsBase 
    {
        #region methods
        public override void Reset()
        {
            base.Reset();

        }

        /// <summary>
        /// Raises NotifyChange without changing any value, so listeners refresh.
        /// </summary>
        public void UpdateUI()
        {
            NotifyChange();
        }

        public void GetRoadDesignDefault(string Configuration)
        {
        }

        #endregion//methods

        #region logging
        private static log4net.ILog Log
        {
            get
            {
                return m_Log ??
                       (m_Log =
                        log4net.LogManager.GetLogger(
                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
            }
        }
        private static log4net.ILog m_Log;
        #endregion

        #region roadconstants
        /// <summary>
        /// Built from the application's startup folder and DesignModelStartupProcessName, not
        /// RoadExeProcessName: with startup folder X it gives
        /// X\NP_Acad\Binaries\DesignModelStartup.exe. The path is recomputed on each read and not
        /// checked for existence.
        /// </summary>
        public string RoadExePath
        {
            get
            {
                String exe = Path.Combine(System.Windows.Forms.Application.StartupPath, @"NP_Acad\Binaries\" + DesignModelStartupProcessName + ".exe");
                return exe; 
            }
        }

        /// <summary>
        /// Names a process without the .exe extension; RoadExePath does not use it.
        /// </summary>
        public string RoadExeProcessName { get { return "Road";} }

        public string DesignModelStartupProcessName { get { return "DesignModelStartup"; } }

        /// <summary>
        /// The design program's full path (RoadExePath): started by a bare file name, Mono does not look
        /// for it in the working directory.
        /// </summary>
        public string DesignModelExeFile { get { return RoadExePath; } }
        #endregion
    }
}
