namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Takes from a ref link part the locational attributes that place it (a detailed link's part) on other ref links,
    /// or on the one ref link given.
    /// </summary>
    public class RemoveLocationalAttributeCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_RefLinkPartNumber;
        private readonly int m_NetElementId;

        public RemoveLocationalAttributeCommand(QuadriRefLinkPart refLinkPart)
            : base(refLinkPart.RefLink.Model)
        {
            m_RefLinkId = refLinkPart.RefLink.NetElementId;
            m_RefLinkPartNumber = refLinkPart.RefLinkPartNumber;
        }

        public RemoveLocationalAttributeCommand(QuadriRefLinkPart refLinkPart, int netElementId)
            : this(refLinkPart)
        {
            m_NetElementId = netElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.RefLinkPartData part = link.Parts.Find(p => p.Number == m_RefLinkPartNumber);
            if (null != part && part.LocationalAttributes.RemoveAll(l => 0 == m_NetElementId || l.NetElementId == m_NetElementId) > 0)
            {
                link.IsDirty = true;
            }
        }
    }
}
