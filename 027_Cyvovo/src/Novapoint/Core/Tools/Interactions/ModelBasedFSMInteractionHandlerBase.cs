using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Tools.Interactions
{
    /// <summary>
    /// Base of the handlers whose state machines work on the model of a
    /// <see cref="ModelBasedInteractionControllerBase"/>.
    /// </summary>
    public abstract class ModelBasedFSMInteractionHandlerBase : FSMInteractionHandlerBase
    {
    }
}
