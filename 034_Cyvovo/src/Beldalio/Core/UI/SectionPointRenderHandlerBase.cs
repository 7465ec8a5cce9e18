/*
 * Point counterpart of SectionLineRenderHandlerBase. It accepts every object and, for an
 * ISectionRenderTarget, puts a SectionRenderFilter for point cross sections at the head of its
 * filter chain, keeping the previous head's successor.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class SectionPointRenderHandlerBase : PointRenderHandlerBase, IDrawSectionPrimitive 
	{
		protected ISectionRenderTarget m_SectionRenderTarget = null;

		public SectionPointRenderHandlerBase()
		{
		}


		public override bool CanRender(IObjectItem objectItem)
		{
			return true;
		}

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_SectionRenderTarget = sectionRenderTarget;

            if (null != sectionRenderTarget)
            {
                SectionRenderFilter filter = new SectionRenderFilter(sectionRenderTarget,ISectionItem.SectionItemType.POINT_CROSS_SECTION);
                filter.Next = m_RenderFilter.Next;
                setFilter(filter);
            }
        }


        /// <summary>
        /// Subclasses implement the section calls that SectionLineStyleRenderHandlerBase forwards
        /// to its point sub-handler.
        /// </summary>
        public abstract bool sectionIndex(uint sectionIndex); 
        
        public abstract void currentSectionItem(ISectionItemWrapper sectionItem);
	}
}
