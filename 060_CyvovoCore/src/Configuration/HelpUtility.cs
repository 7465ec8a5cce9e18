using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cyvovo.Core.Application;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// Shows the help of a window, control or command. A help id is either an address (http,
    /// https or file) or the name of a help page in the Help folder of the program
    /// (Help\&lt;id&gt;.html); a control gives its help id through <see cref="IContextHelp"/>.
    /// </summary>
    public static class HelpUtility
    {
        private const string HelpFolderName = "Help";
        private const string HelpPageExtension = ".html";

        /// <summary>
        /// Whether there is help for the id.
        /// </summary>
        public static bool ContainsHelpId(string helpId)
        {
            return IsAddress(helpId) || File.Exists(GetHelpPage(helpId));
        }

        /// <summary>
        /// Shows the help of the control (or the nearest of its parents) that gives a help id;
        /// else the help of the active window.
        /// </summary>
        public static void ProcessHelpRequest(object sender = null)
        {
            for (object current = sender; current != null; current = (current as Control)?.Parent)
            {
                if (current is IContextHelp contextHelp && !string.IsNullOrEmpty(contextHelp.ContextHelpID))
                {
                    ShowHelpDirect(current as Control, contextHelp.ContextHelpID);
                    return;
                }
            }
            if (ApplicationBase.Instance?.UI?.WindowManager?.FindActiveWindow() is IContextHelp activeHelp && !string.IsNullOrEmpty(activeHelp.ContextHelpID))
            {
                ShowHelpDirect(null, activeHelp.ContextHelpID);
                return;
            }
            m_Log.Info("No help for " + (sender ?? "the application"));
        }

        /// <summary>
        /// Opens the help page or address of the id.
        /// </summary>
        public static void ShowHelpDirect(Control parent, string helpId)
        {
            if (string.IsNullOrWhiteSpace(helpId))
            {
                return;
            }
            string target = IsAddress(helpId) ? helpId : GetHelpPage(helpId);
            if (!IsAddress(target) && !File.Exists(target))
            {
                m_Log.Warn("Help page not found: " + target);
                return;
            }
            try
            {
                Process.Start(target);
            }
            catch (Exception e)
            {
                m_Log.Error("Could not open the help " + target, e);
            }
        }

        private static bool IsAddress(string helpId)
        {
            return !string.IsNullOrEmpty(helpId) &&
                (helpId.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ||
                 helpId.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ||
                 helpId.StartsWith("file:", StringComparison.OrdinalIgnoreCase));
        }

        private static string GetHelpPage(string helpId)
        {
            if (string.IsNullOrWhiteSpace(helpId) || helpId.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return string.Empty;
            }
            return Path.Combine(EnvironmentBase.AppPath, HelpFolderName, helpId + HelpPageExtension);
        }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
