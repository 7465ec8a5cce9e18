using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Abstract base class for the patterns handlers
    /// </summary>
    public abstract class SectionPatternStyleRenderHandlerBase :
        PatternStyleRenderHandlerBase,
        IDrawSectionPrimitive
    {
        /// <summary>
        /// Set on every BeginRendering, so it is null whenever the current target is not a section
        /// target.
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
        public SectionPatternStyleRenderHandlerBase()
            : base()
        {
        }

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
            // Accepts every item; filtering to section polys happens in the filter installed by
            // BeginRendering.
            return true;
        }

        /// <summary>
        /// Invoked when rendering begins.
        /// </summary>
        /// <param name="renderTarget">Rendering canvas</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // A non-section target leaves the inherited filter chain untouched, so the handler
            // renders like a plain pattern handler.
            ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_SectionRenderTarget = sectionRenderTarget;
            if(null != sectionRenderTarget)
            {
                // The new filter only passes poly section items and takes over the rest of the
                // existing chain, keeping whatever follows the current first filter.
                SectionRenderFilter sectionRenderFilter = new SectionRenderFilter(sectionRenderTarget, ISectionItem.SectionItemType.Poly);
                sectionRenderFilter.Next = m_RenderFilter.Next;
                setFilter(sectionRenderFilter);
            }
        }
    }
}
