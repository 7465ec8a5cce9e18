using System;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// Prepares the process for crashes in native code. In smoke test mode the operating system is
    /// told not to show its error dialogs, so an unattended run ends instead of waiting on a
    /// window. The error mode is a Windows setting; elsewhere there is none to set.
    /// </summary>
    public static class NativeExceptionHandler
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const uint SEM_FAILCRITICALERRORS = 0x0001;
        private const uint SEM_NOGPFAULTERRORBOX = 0x0002;
        private const uint SEM_NOOPENFILEERRORBOX = 0x8000;

        [DllImport("kernel32.dll")]
        private static extern uint SetErrorMode(uint mode);

        /// <summary>True once set up for a smoke test.</summary>
        public static bool SmokeTest { get; private set; }

        public static void SetupExceptionHandler(bool smokeTest)
        {
            SmokeTest = smokeTest;
            if (!smokeTest)
            {
                return;
            }

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetErrorMode(SEM_FAILCRITICALERRORS | SEM_NOGPFAULTERRORBOX | SEM_NOOPENFILEERRORBOX);
                m_Log.Info("Smoke test: native error dialogs turned off.");
            }
            else
            {
                m_Log.Info($"Smoke test: no native error dialogs on {Environment.OSVersion.Platform}.");
            }
        }
    }
}
