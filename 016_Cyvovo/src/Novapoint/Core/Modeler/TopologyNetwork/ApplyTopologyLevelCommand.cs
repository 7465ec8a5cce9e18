using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Sets the topology level of a ref link handed on in a future (0 a top level link, higher for detailed links).
    /// </summary>
    public class ApplyTopologyLevelCommand : TopologyNetworkCommand
    {
        private readonly Future<QuadriNetElementItem> m_RefLink;
        private readonly int m_TopologyLevel;

        public ApplyTopologyLevelCommand(Future<QuadriNetElementItem> refLink, int topologyLevel)
        {
            m_RefLink = refLink;
            m_TopologyLevel = topologyLevel;
        }

        protected override QuadriModel Model
        {
            get { return m_RefLink.Value.Model; }
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementData link = project.NetElements[m_RefLink.Value.NetElementId];
            link.TopologyLevel = m_TopologyLevel;
            link.IsDirty = true;
        }
    }
}
