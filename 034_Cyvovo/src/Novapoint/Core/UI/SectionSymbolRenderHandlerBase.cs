using System.Runtime.InteropServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.Sections;


namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Abstract base class for render handler handling section symbols
    /// </summary>
    public abstract class SectionSymbolRenderHandlerBase
        : SymbolRenderHandlerBase, IDrawSectionPrimitive
    {
	    /// <summary>
	    /// Reassigned on each BeginRendering; null for non-section targets.
	    /// </summary>
	    protected ISectionRenderTarget m_SectionRenderTarget;

		/// <summary>
		/// Section index
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool sectionIndex(uint i);

		/// <summary>
		/// Current section
		/// </summary>
		/// <param name="sectionItem"></param>
		public abstract void currentSectionItem(ISectionItemWrapper sectionItem);

        /// <summary>
        /// Constructor
        /// </summary>
        public SectionSymbolRenderHandlerBase() : base()
        { }

        /// <summary>
        /// Determines render handler's ability to render the supplied item decorator.
        /// </summary>
        /// <param name="objectItem">Item to render</param>
        /// <returns>
        /// True if render handler can render item, false otherwise.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanRender(IObjectItem objectItem)
        {
            // Unlike the other section handlers, this one asks the symbol base whether the item's
            // geometry is accepted.
            return acceptsGeometry(objectItem);
        }

        /// <summary>
        /// Invoked when rendering begins.
        /// </summary>
        /// <param name="renderTarget">Rendering canvas</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
        	// Without a section target the symbol filter chain inherited from the base is kept.
        	ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
        	m_SectionRenderTarget = sectionRenderTarget;
        	if(null != sectionRenderTarget)
        	{
        		// Passes only symbol section items, then hands them to the rest of the existing
        		// chain.
        		SectionRenderFilter sectionRenderFilter = new SectionRenderFilter(sectionRenderTarget, ISectionItem.SectionItemType.Symbol);
        		sectionRenderFilter.Next = m_RenderFilter.Next;
        		setFilter(sectionRenderFilter);
        	}
        }
    }
}
