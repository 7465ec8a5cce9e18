using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for moving the selected node along the ref links connected to it; it runs its machine through the
    /// <see cref="MoveNodeAlongRefLinkInteractionController"/> it is made with.
    /// </summary>
    public class MoveNodeAlongRefLinkTool : InteractionTool
    {
        public MoveNodeAlongRefLinkTool(string toolId, string modusText, MoveNodeAlongRefLinkInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }

        /// <summary>
        /// The node moved is the one selected as the tool starts (the network context menu's Move selects it).
        /// </summary>
        protected override void Enter()
        {
            ((MoveNodeAlongRefLinkInteractionController)InteractionController).NetNode = SelectManager.Instance.CurrentSelection.FirstObjectItem as IObjectItem;
            base.Enter();
        }
    }
}
