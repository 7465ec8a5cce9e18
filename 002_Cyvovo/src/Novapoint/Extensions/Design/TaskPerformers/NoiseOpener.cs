/*
 * Opens the project file attached to noise tasks while Novapoint.IsAutoCadRunning() returns true,
 * and marks writable tasks as modified after each open attempt.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class NoiseOpener : DocumentOpenerBase
    {
        internal NoiseOpener() : base(new NoiseTaskSerializer())
        {
        }

        public override void PerformTask(QuadriTaskDefinition taskDefinition)
        {
            base.PerformTask(taskDefinition);
            // Runs after the base call even when the base returned without opening anything.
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
