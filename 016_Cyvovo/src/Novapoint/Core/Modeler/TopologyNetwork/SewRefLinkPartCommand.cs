namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Sews two parts of a ref link that meet into one: the second is merged into the first (see
    /// <see cref="MergeRefLinkPartCommand"/>).
    /// </summary>
    public class SewRefLinkPartCommand : MergeRefLinkPartCommand
    {
        public SewRefLinkPartCommand(QuadriRefLink refLink, int refLinkPartNumber, int otherRefLinkPartNumber)
            : base(Helper.GetRefLinkPart(refLink, refLinkPartNumber), Helper.GetRefLinkPart(refLink, otherRefLinkPartNumber))
        {
        }
    }
}
