namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    using Cyvovo.Core.Interaction;
    using Cyvovo.Novapoint.Core.Tools.Interactions;

    /// <summary>
    /// Controller of the interaction that picks a point on a link sequence; the point is handed to the result
    /// delegate.
    /// </summary>
    public class PickPointOnLinkSeqInteractionController : ProjectBasedInteractionControllerBase
    {
        public PickPointOnLinkSeqInteractionController(InteractionResultDelegate interactionResultDelegate) : base(interactionResultDelegate)
        {
        }

        /// <summary>
        /// Whether the link sequence nearest to the pointer is looked up again at each move.
        /// </summary>
        public bool RecalculateNearestLinkSeq { get; set; }

        /// <summary>
        /// The text the interaction shows while it waits for the pick.
        /// </summary>
        public string ModusText { get; set; }
    }
}
