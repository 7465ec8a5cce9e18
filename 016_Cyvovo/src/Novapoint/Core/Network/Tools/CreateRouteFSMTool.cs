using Cyvovo.Novapoint.Core.Network.Interactions;

namespace Cyvovo.Novapoint.Core.Network.Tools
{
    /// <summary>
    /// Tool for defining a route (a sequence of reference link sections) on the network; the route is handed to the
    /// controller's result delegate.
    /// </summary>
    public class CreateRouteFSMTool : InteractionTool
    {
        public CreateRouteFSMTool(string toolId, string modusText, CreateRouteFSMInteractionController interactionController)
            : base(toolId, modusText, interactionController)
        {
        }

        /// <summary>
        /// The route controller the tool was made with.
        /// </summary>
        public new CreateRouteFSMInteractionController InteractionController
        {
            get { return (CreateRouteFSMInteractionController)base.InteractionController; }
        }
    }
}
