using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for editing where a feature located on the network lies; it runs its machine through the <see cref="EditLocationalObjectInteractionController"/> it is made with.
    /// </summary>
    public class EditLocationalTool : InteractionTool
    {
        public EditLocationalTool(string toolId, string modusText, EditLocationalObjectInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }
    }
}
