// Stand-in for CefSharp, the Chromium browser engine: CefSettingsBase (CefSharp), written from what our callers use.
using System.Collections.Generic;

namespace CefSharp
{
    /// <summary>
    /// The settings the browser engine starts with.
    /// </summary>
    public abstract class CefSettingsBase
    {
        private readonly Dictionary<string, string> m_CefCommandLineArgs = new Dictionary<string, string>();

        public string CachePath { get; set; }

        public string LogFile { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string UserAgent { get; set; }

        /// <summary>
        /// Command line switches for the engine, such as "proxy-server".
        /// </summary>
        public IDictionary<string, string> CefCommandLineArgs { get { return m_CefCommandLineArgs; } }
    }
}
