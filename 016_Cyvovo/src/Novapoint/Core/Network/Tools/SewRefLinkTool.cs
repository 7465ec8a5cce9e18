using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for sewing the selected ref links into one; it runs its machine through the <see cref="SewRefLinkInteractionController"/> it is made with.
    /// </summary>
    public class SewRefLinkTool : InteractionTool
    {
        public SewRefLinkTool(string toolId, string modusText, SewRefLinkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
