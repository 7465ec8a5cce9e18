/*
 * Line handler for section views. It accepts every object and creates no symbol or text
 * sub-handlers. When the render target is an ISectionRenderTarget, it puts a SectionRenderFilter
 * for line cross sections at the head of its filter chain.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class SectionLineRenderHandlerBase : LineRenderHandlerBase, IDrawSectionPrimitive 
	{
		protected ISectionRenderTarget m_SectionRenderTarget = null;

		public SectionLineRenderHandlerBase() : base()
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
                SectionRenderFilter filter = new SectionRenderFilter(sectionRenderTarget, ISectionItem.SectionItemType.LINE_CROSS_SECTION);
                // The new filter takes over the successor of the current head filter, so the head
                // is replaced and the rest of the chain is kept. For other targets
                // m_SectionRenderTarget becomes null and the chain is left unchanged.
                filter.Next = m_RenderFilter.Next;
                setFilter(filter);
            }
        }


        public abstract bool sectionIndex(uint sectionIndex);

        public abstract void currentSectionItem(ISectionItemWrapper sectionItem);

        protected override SymbolRenderHandlerBase createNewInstanceOfSymbolRenderHandler()
		{
			return null;
		}

		protected override TextRenderHandlerBase createNewInstanceOfTextRenderHandler()
		{
			return null;
		}
	}
}
