/*
 * Adapts the line-style composite to section views. The base constructor has already created the
 * line and point sub-handlers; this class keeps section-typed references to them. It installs a
 * line-cross-section filter at BeginRendering and forwards section index and section item calls to
 * both section sub-handlers.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class SectionLineStyleRenderHandlerBase : LineStyleRenderHandlerBase, IDrawSectionPrimitive
	{
        protected ISectionRenderTarget m_SectionRenderTarget = null;
        protected SectionLineRenderHandlerBase m_SectionLineHandler;
        protected SectionPointRenderHandlerBase m_SectionPointHandler;

		public SectionLineStyleRenderHandlerBase() : base()
		{
            bool constructorThrew = true;
            try
            {                
                // The as-casts give null when a factory returned a non-section handler;
                // sectionIndex then returns false and currentSectionItem does nothing.
                m_SectionLineHandler = m_LineRenderHandler as SectionLineRenderHandlerBase;                
                m_SectionPointHandler = m_PointRenderHandler as SectionPointRenderHandlerBase;                
                constructorThrew = false;
            }
            finally
            {
                if (constructorThrew)
                {
                    base.Dispose(true);
                }
            }
		}


		public override bool CanRender(IObjectItem objectItem)
		{
			return true;
		}

		/// <summary>
		/// Called by the Owner (RenderEngine)
		/// </summary>
		/// <param name="renderTarget"></param>
		public override void BeginRendering(IRenderTarget renderTarget)
		{            
            // Base rendering runs first, so the sub-handlers already hold colour, weight and
            // DrawingRuleNode before the filter is swapped.
            base.BeginRendering(renderTarget);

            ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_SectionRenderTarget = sectionRenderTarget;

            if (null != sectionRenderTarget)
            {
                // Replaces the head filter the same way SectionLineRenderHandlerBase does, keeping
                // its successor.
                SectionRenderFilter filter = new SectionRenderFilter(sectionRenderTarget,ISectionItem.SectionItemType.LINE_CROSS_SECTION);
                filter.Next = m_RenderFilter.Next;
                setFilter(filter);

                // Propagate the "dirty" state of the attributes to the handlers that are
                // encapsulated by this handler.
                m_LineRenderHandler.DrawAttrs.Dirty = DrawAttrs.Dirty;
                m_PointRenderHandler.DrawAttrs.Dirty = DrawAttrs.Dirty;
            }
		}

        public virtual bool sectionIndex(uint sectionIndex)
        {
            SectionLineRenderHandlerBase lineHandler = m_SectionLineHandler;
            SectionPointRenderHandlerBase pointHandler = m_SectionPointHandler;
            if( (null != lineHandler)&&(null != pointHandler))
            {
                // Both handlers are asked before the results are combined, so neither call is
                // skipped; true from either one gives true.
                bool retLine = lineHandler.sectionIndex(sectionIndex);
                bool retPoint = pointHandler.sectionIndex(sectionIndex);

                return retPoint || retLine;
            }

            return false;
        }

        public virtual void currentSectionItem(ISectionItemWrapper sectionItem)
        {
            SectionLineRenderHandlerBase lineHandler = m_SectionLineHandler;
            SectionPointRenderHandlerBase pointHandler = m_SectionPointHandler;
            if ((null != lineHandler) && (null != pointHandler))
            {
                lineHandler.currentSectionItem(sectionItem);
                pointHandler.currentSectionItem(sectionItem);
            }
        }
    }
}
