/*
 * Starts the intersection design module for a task, passing the task GUID and, with left-hand
 * traffic configured, an extra flag. The started process is remembered so that no other task is
 * opened while it runs.
 */
using System;
using System.Diagnostics;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class IntersectionOpener : DesignModuleOpenerBase
    {
        /// <summary>
        /// Static, so every instance shares the most recently started process.
        /// </summary>
        private static Process m_RunningProcess;

        public IntersectionOpener() : base(new IntersectionTaskSerializer())
        {
        }

        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            // Adds to the base checks: the task must be writable, no comprehensive tool may be
            // active and any earlier started process must have exited.
            return base.CanPerformTask(taskDefinition) &&
                   !taskDefinition.ReadOnly &&
                   ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool == null &&
                   (m_RunningProcess == null || m_RunningProcess.HasExited);
        }

        protected override string GetExeFile()
        {
            string exeFile = NovapointConfiguration.ExternalPrograms.IntersectionExe;
            return exeFile;
        }

        protected override string GetArguments(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));
            // The GUID's 16 bytes become a 24-character Base64 string, giving "-t <base64>", with
            // " 1" appended under left-hand traffic.
            string args = "-t " + Convert.ToBase64String(taskDefinition.GUID.ToByteArray());
            if (NovapointConfiguration.LeftHandTraffic)
                args += " 1";

            return args;
        }

        protected override void ProcessStarted(Process process)
        {
            base.ProcessStarted(process);
            m_RunningProcess = process;
        }
    }
}
