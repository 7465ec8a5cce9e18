using System;
using System.Diagnostics;
using System.Reflection;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Application
{
    public abstract class DebugSettingsBase
    {
        /// <summary>
        /// Both arguments are required; a null throws before any flag is read.
        /// </summary>
        protected DebugSettingsBase(CommandLineInterpreter commandLine, FeatureToggles featureToggles)
        {
            if (commandLine == null)
                throw new ArgumentNullException("commandLine");
            if (featureToggles == null)
                throw new ArgumentNullException("featureToggles");

            if (commandLine.ShowDeveloperInfo)
            {
                // Debug mode needs the command-line flag plus either the feature toggle or an
                // application domain named "QuadriCLI.exe".
                if (featureToggles.AllowDebugMode || AppDomain.CurrentDomain.FriendlyName == "QuadriCLI.exe")
                {
                    m_Log.Debug("Enabled 'debugmode'");
                    ShowDeveloperInfo = true;
                    // Console output is redirected only while a debugger is attached; the flag
                    // itself does not depend on this.
                    if (Debugger.IsAttached)
                    {
                        Console.SetOut(new DebugWriter());
                    }
                }
                else
                {
                    m_Log.Debug("Commandline argument 'debugmode' disabled");
                }
            }

            // These flags follow the command line alone, with no feature-toggle gate.
            if (commandLine.ShowResourceKey)
            {
                ShowResourceKey = true;
            }

            if (commandLine.ShowItemId)
            {
                ShowItemId = true;
            }

            if (commandLine.SmokeTest)
            {
                SmokeTest = true;
            }
        }

        /// <summary>
        /// True if application should show developer infos.
        /// </summary>
        public bool ShowDeveloperInfo { get; protected set; }

        /// <summary>
        /// True if resource keys should be shown in the UI.
        /// </summary>
        public bool ShowResourceKey { get; private set; }

        /// <summary>
        /// True if identification numbers should be shown in the UI.
        /// </summary>
        public bool ShowItemId { get; private set; }

        /// <summary>
        /// True if application runs for smoke test.
        /// </summary>
        public bool SmokeTest { get; private set; }

        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
