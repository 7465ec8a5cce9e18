using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for taking a ref link back to how it was before its last change; it runs its machine through the <see cref="RevertRefLinkInteractionController"/> it is made with.
    /// </summary>
    public class RevertRefLinkTool : InteractionTool
    {
        public RevertRefLinkTool(string toolId, string modusText, RevertRefLinkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
