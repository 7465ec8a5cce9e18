using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for sewing the selected parts of a ref link into one; it runs its machine through the <see cref="SewRefLinkPartInteractionController"/> it is made with.
    /// </summary>
    public class SewRefLinkPartTool : InteractionTool
    {
        public SewRefLinkPartTool(string toolId, string modusText, SewRefLinkPartInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
