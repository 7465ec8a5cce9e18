using Cyvovo.Core.Interaction;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Gives a new ref link part (handed on in a future) its detail level: its attribute of the detailed level
    /// attribute type takes the category as its value.
    /// </summary>
    public class SetRefLinkPartAttributesCommand : TopologyNetworkCommand
    {
        private readonly Future<QuadriRefLinkPart> m_RefLinkPart;
        private readonly int m_DetailedLevelTypeId;
        private readonly int m_CategoryTypeId;

        public SetRefLinkPartAttributesCommand(Future<QuadriRefLinkPart> refLinkPart, int detailedLevelTypeId, int categoryTypeId)
        {
            m_RefLinkPart = refLinkPart;
            m_DetailedLevelTypeId = detailedLevelTypeId;
            m_CategoryTypeId = categoryTypeId;
        }

        protected override QuadriModel Model
        {
            get { return m_RefLinkPart.Value.RefLink.Model; }
        }

        protected override void Apply(nvdb.ProjectData project)
        {
            QuadriRefLinkPart part = m_RefLinkPart.Value;
            nvdb.NetElementData link = project.NetElements[part.RefLink.NetElementId];
            link.Parts.Find(p => p.Number == part.RefLinkPartNumber).Attributes[m_DetailedLevelTypeId] = m_CategoryTypeId;
            link.IsDirty = true;
        }
    }
}
