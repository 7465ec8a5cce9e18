using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The first filter of a section render handler: for each section of the target's section model that
    /// cuts an object, the section's index and then each of the object's items there of one kind go down
    /// the chain.
    /// </summary>
    public class SectionRenderFilter : RenderFilter
    {
        private readonly ISectionRenderTarget m_SectionRenderTarget;
        private readonly ISectionItem.SectionItemType m_ItemType;

        /// <param name="sectionRenderTarget">The target whose sections are drawn.</param>
        /// <param name="itemType">The kind of section items handed on.</param>
        public SectionRenderFilter(ISectionRenderTarget sectionRenderTarget, ISectionItem.SectionItemType itemType)
        {
            m_SectionRenderTarget = sectionRenderTarget;
            m_ItemType = itemType;
        }

        public override unsafe void Process(IObjectItem objectItem, RenderArgs args)
        {
            ISectionModel sectionModel = m_SectionRenderTarget.SectionModel;
            if (null == sectionModel || !BeginRenderObject(objectItem, args, TraversalType.FEATURE_TRAVERSAL))
                return;
            try
            {
                uint sections = sectionModel.NumSections();
                for (uint section = 0; section < sections; section++)
                {
                    uint items = sectionModel.NumItemsByObject(objectItem, section);
                    if (0 == items || !sectionIndex(section))
                        continue;
                    for (uint item = 0; item < items; item++)
                    {
                        ISectionItemWrapper sectionItem = sectionModel.GetSectionItemFor(objectItem, section, item);
                        if (null != sectionItem && ISectionItem.GetItemType(sectionItem.GetItem()) == m_ItemType)
                            currentSectionItem(sectionItem);
                    }
                }
            }
            finally
            {
                EndRenderObject(objectItem, TraversalType.FEATURE_TRAVERSAL);
            }
        }
    }
}
