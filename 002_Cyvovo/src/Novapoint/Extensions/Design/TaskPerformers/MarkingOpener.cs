/*
 * Opens the project file of marking tasks using whichever marking serializer it is given, and only
 * while Novapoint.IsAutoCadRunning() returns true.
 */
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class MarkingOpener : DocumentOpenerBase
    {
        internal MarkingOpener(MarkingTaskSerializerBase taskSerializer) : base(taskSerializer)
        {
        }

        public override bool CanPerformTask(QuadriTaskDefinition taskDefinition)
        {
            if (!Novapoint.IsAutoCadRunning()) return false;

            return base.CanPerformTask(taskDefinition);
        }
    }
}
