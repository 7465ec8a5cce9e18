using System;
using Cyvovo.Core.Interaction;
namespace Cyvovo.Novapoint.Core.Network.PickPointOnLinkSeq
{
    /// <summary>
    /// Locational Helper for Pick Point On Link Command
    /// </summary>
    public class PickPointOnLinkSeqLocationHelper : LocationalHelper
    {
        /// <summary>
        /// A helper for the points picked on the net elements of the model.
        /// </summary>
        public PickPointOnLinkSeqLocationHelper(QuadriModel model)
            : base(model)
        {
        }

        /// <summary>
        /// Locational Extent Type
        /// </summary>
        protected override LocationalHelper.Extent.ExtentType ExtentType
        {
            // Picks are matched against line extents, so the result is a position along a link
            // rather than a single node or point.
            get { return LocationalHelper.Extent.ExtentType.LINE; }
        }
        /// <summary>
        /// Checks wether the locational helper is active or not
        /// </summary>
        /// <returns>Always true</returns>
        public override bool isActive()
        {
            // The helper never switches itself off, so it applies for the whole pick sequence.
            return true;
        }
    }
}
