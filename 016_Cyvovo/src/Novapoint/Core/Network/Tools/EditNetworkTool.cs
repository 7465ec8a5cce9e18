using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for editing the net element or feature picked in a view (its link, node or located object); it runs its machine through the <see cref="EditRoadNetworkInteractionController"/> it is made with.
    /// </summary>
    public class EditNetworkTool : InteractionTool
    {
        public EditNetworkTool(string toolId, string modusText, EditRoadNetworkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
