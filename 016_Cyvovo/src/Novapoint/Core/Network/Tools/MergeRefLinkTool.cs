using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for merging a ref link part into the part of the link it meets; it runs the merge machine through its
    /// <see cref="MergeRefLinkInteractionController"/>.
    /// </summary>
    public class MergeRefLinkTool : InteractionTool
    {
        public MergeRefLinkTool(string toolId, string modusText, MergeRefLinkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
