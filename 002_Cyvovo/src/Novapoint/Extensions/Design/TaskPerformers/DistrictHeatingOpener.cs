/*
 * Opens the project file attached to district heating tasks, offering to do so only while
 * Novapoint.IsAutoCadRunning() returns true, on top of the base file checks.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class DistrictHeatingOpener : DocumentOpenerBase
    {
        internal DistrictHeatingOpener() : base(new DistrictHeatingTaskSerializer())
        {
        }

        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (!Novapoint.IsAutoCadRunning()) return false;

            return base.CanPerformTask(taskDefinition);
        }
    }
}
