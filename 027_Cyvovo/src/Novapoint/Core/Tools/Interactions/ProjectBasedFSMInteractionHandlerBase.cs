namespace Cyvovo.Novapoint.Core.Tools.Interactions
{
    /// <summary>
    /// Base of the handlers whose state machines work on the project of a
    /// <see cref="ProjectBasedInteractionControllerBase"/>.
    /// </summary>
    public abstract class ProjectBasedFSMInteractionHandlerBase : ModelBasedFSMInteractionHandlerBase
    {
    }
}
