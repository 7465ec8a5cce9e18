/*
 * Opens the project file attached to land use planning tasks, only while
 * Novapoint.IsAutoCadRunning() returns true, and marks writable tasks as modified afterwards.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Beldalio.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class LandUsePlanningOpener : DocumentOpenerBase
    {
        internal LandUsePlanningOpener() : base(new LandUsePlanningTaskSerializer())
        {
        }

        public override void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            base.PerformTask(taskDefinition);
            // Runs after every open attempt, so a writable task is marked modified whether or not
            // the file was actually opened.
            if (!taskDefinition.ReadOnly)
            {
                taskDefinition.MarkAsModified();
            }
        }

        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (!Novapoint.IsAutoCadRunning()) return false;

            return base.CanPerformTask(taskDefinition);
        }
    }
}
