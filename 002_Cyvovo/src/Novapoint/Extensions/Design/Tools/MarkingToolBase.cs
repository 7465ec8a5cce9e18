/*
 * Base for marking tools: the constructor wraps the subclass's task serializer in a MarkingOpener
 * and registers it with the task performer registry, and the calculation basis is reported as not
 * process based.
 */
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public abstract class MarkingToolBase : AttachedProjectAndConversionFileToolBase
    {
        #region Protected constructors
        protected MarkingToolBase( Core.IO.MarkingTaskSerializerBase taskSerializer )
            : base( new AttachedProjectAndConversionFileToolOptions() )
        {
            MarkingOpener opener = new MarkingOpener( taskSerializer );
            Novapoint.TaskPerformerRegistry.Register( opener );
        }

        #endregion

        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }
    }
}
