using Cyvovo.Core.Interaction;
namespace Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq
{
    /// <summary>
    /// Defines the PickPointOnLinkSeqResult returned when 
    /// PickPointOnLinkSeqCommand completes sucessfully.
    /// </summary>
    public class PickPointOnLinkSeqResult : InteractionResult
    {
        /// <summary>
        /// RefLink on which point was picked
        /// </summary>
        public QuadriRefLink RefLink;

        /// <summary>
        /// Position on RefLink where Point was picked.
        /// </summary>
        public double Position;
        /// <summary>
        /// The Constructor of object PickPointOnLinkSeqResult
        /// </summary>
        /// <param name="refLink">RefLink on which point was picked.</param>
        /// <param name="pos">Position on RefLink where Point was picked.</param>
        public PickPointOnLinkSeqResult(QuadriRefLink refLink, double pos)
        {
            // The link is kept as passed; a null link is not rejected here, so readers of the
            // result must check it.
            RefLink = refLink;
            // The position is stored unchanged, with no clamping to the link's range; callers get
            // exactly the value that was picked.
            Position = pos;

        }
    }
}
