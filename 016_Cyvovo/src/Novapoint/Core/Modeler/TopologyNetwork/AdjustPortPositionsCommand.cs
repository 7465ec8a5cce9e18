namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Puts each port of a ref link that joins a net node along it (not at its ends) where the link's line comes
    /// nearest to the node, once the line changed.
    /// </summary>
    public class AdjustPortPositionsCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;

        public AdjustPortPositionsCommand(QuadriRefLink refLink)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            foreach (nvdb.PortData port in link.Ports)
            {
                nvdb.NetElementData node;
                if (port.Location > 0.0 && port.Location < 1.0 && project.NetElements.TryGetValue(port.ConnectedNetElementId, out node) && node.IsNode && node.Points.Length > 0)
                {
                    port.Location = LocationOf(link.Points, node.Points[0]);
                    link.IsDirty = true;
                }
            }
        }
    }
}
