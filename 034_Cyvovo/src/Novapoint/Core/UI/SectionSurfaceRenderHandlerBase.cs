using System.Runtime.InteropServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Abstract base class for render handler handle section poly primitives
	/// Subclass this when you need to render section polys e.g. ground polys
	/// </summary>
    public abstract class SectionSurfaceRenderHandlerBase
        : SurfaceRenderHandlerBase, IDrawSectionPrimitive
    {
		/// <summary>
		/// Null whenever the last render target was not a section target.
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
        public SectionSurfaceRenderHandlerBase() : base()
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
			// Accepts everything; only poly section items get through the filter set up in
			// BeginRendering.
			return true;
		}

		/// <summary>
		/// Invoked when rendering begins.
		/// </summary>
		/// <param name="renderTarget">Rendering canvas</param>
		public override void BeginRendering(IRenderTarget renderTarget)
		{
		    // On a non-section target the default surface filter chain stays in place.
		    ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
		    m_SectionRenderTarget = sectionRenderTarget;
            if(null != sectionRenderTarget)
		    {
                // Keeps the tail of the existing chain so section poly output still reaches the
                // downstream filters.
                SectionRenderFilter sectionRenderFilter = new SectionRenderFilter(sectionRenderTarget, ISectionItem.SectionItemType.Poly);
                sectionRenderFilter.Next = m_RenderFilter.Next;
                setFilter(sectionRenderFilter);
		    }
		}
	}
}
