using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for moving the selected node along the ref links connected to it; it runs its machine through the <see cref="MoveNodeAlongRefLinkInteractionController"/> it is made with.
    /// </summary>
    public class MoveNodeAlongRefLinkTool : InteractionTool
    {
        public MoveNodeAlongRefLinkTool(string toolId, string modusText, MoveNodeAlongRefLinkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
