namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Moves the net node at the start and (or) the end of a ref link part to where the part's line now begins or ends,
    /// and with it the ends of the other ref links ending at the node.
    /// </summary>
    public class AdjustConnectedNodesPositionCommand : TopologyNetworkCommand
    {
        private readonly int m_RefLinkId;
        private readonly int m_RefLinkPartNumber;
        private readonly bool m_AtStart;
        private readonly bool m_AtEnd;

        public AdjustConnectedNodesPositionCommand(QuadriRefLink refLink, int refLinkPartNumber, bool isFirstPointConnected, bool isTailPointConnected)
            : base(refLink.Model)
        {
            m_RefLinkId = refLink.NetElementId;
            m_RefLinkPartNumber = refLinkPartNumber;
            m_AtStart = isFirstPointConnected;
            m_AtEnd = isTailPointConnected;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLinkId];
            nvdb.RefLinkPartData part = link.Parts.Find(p => p.Number == m_RefLinkPartNumber);
            if (null == part)
                return;
            if (m_AtStart)
                MoveNode(project, link, part.StartPort);
            if (m_AtEnd)
                MoveNode(project, link, part.EndPort);
        }

        private static void MoveNode(nvdb.ProjectData project, nvdb.NetElementData link, int portNumber)
        {
            nvdb.PortData port = link.Ports.Find(p => p.Number == portNumber);
            nvdb.NetElementData node;
            if (null == port || !project.NetElements.TryGetValue(port.ConnectedNetElementId, out node) || !node.IsNode)
                return;
            MoveNetNode(project, node, PointAt(link.Points, port.Location), link.Id);
        }
    }
}
