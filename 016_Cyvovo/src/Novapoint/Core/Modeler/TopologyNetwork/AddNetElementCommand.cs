using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Adds a net element of a net element type to the type's project: a net node, or a ref link that has no line
    /// and no parts yet (<see cref="AddRefLinkPartCommand"/> gives it them). The new element is handed on in a future.
    /// </summary>
    public class AddNetElementCommand : TopologyNetworkCommand
    {
        private readonly QuadriNetElementTypeItem m_NetElementType;
        private readonly Future<QuadriNetElementItem> m_NetElement;

        public AddNetElementCommand(QuadriNetElementTypeItem netElementType, Future<QuadriNetElementItem> netElement)
            : base(netElementType.Model)
        {
            m_NetElementType = netElementType;
            m_NetElement = netElement;
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            nvdb.NetElementTypeData type = project.TypeRegistry.NetElementTypes[m_NetElementType.NetElementTypeId];
            nvdb.NetElementData netElement = new nvdb.NetElementData { Id = project.NextNetElementId--, NetElementTypeId = type.Id, IsNode = type.IsNode, IsDirty = true };
            project.NetElements.Add(netElement.Id, netElement);
            m_NetElement.Value = ((QuadriProjectBase)Model.Project).GetCompleteNetElementSet().GetItemFromID(netElement.Id);
        }
    }
}
