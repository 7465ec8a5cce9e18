/*
 * Base for openers that all start the same Road.exe below the application's startup folder and
 * differ only by the mode number each subclass returns. The arguments are the mode followed by -t
 * and the Base64 task GUID. The started process is kept so that a second task is not opened while
 * it runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public abstract class VipsOpenerBase : DesignModuleOpenerBase
    {
        /// <summary>
        /// Declared once on this base class, so one process slot is shared by the road, railway and
        /// waterway openers: while any of them has a running process, none can start another.
        /// </summary>
        private static Process m_RunningProcess;

        protected abstract int GetRoadAppMode();
        
        protected VipsOpenerBase(AlignmentBasedTaskSerializerBase taskSerializer) : base(taskSerializer)
        {
        }

        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            return base.CanPerformTask(taskDefinition) &&
                    ApplicationBase.Instance.ToolManager.ActiveComprehensiveTool == null &&
                   (m_RunningProcess == null || m_RunningProcess.HasExited);
        }

        protected string RoadExePath
        {
            get
            {
                // Resolved against the startup folder of the running application, not the current
                // directory.
                string exeFile = Path.Combine(System.Windows.Forms.Application.StartupPath, "NP_Acad\\Binaries\\Road.exe");
                return exeFile;
            }
        }

        protected override string GetExeFile()
        {
            return RoadExePath;
        }

        protected override string GetArguments(QuadriTaskDefinition taskDefinition)
        {
            if (taskDefinition == null) throw new ArgumentNullException(nameof(taskDefinition));
            // For a road task this yields "2 -t " followed by the 24-character Base64 form of the
            // 16-byte GUID.
            return $"{GetRoadAppMode()} -t {Convert.ToBase64String(taskDefinition.GUID.ToByteArray())}";
        }

        protected override void ProcessStarted(Process process)
        {
            base.ProcessStarted(process);
            m_RunningProcess = process;
        }
    }
}
