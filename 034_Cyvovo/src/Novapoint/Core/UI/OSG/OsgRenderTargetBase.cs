using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The render target of a view drawn by the OSG renderer: the render handlers that apply to it
    /// turn the objects they are handed into the view's scene. It holds the view's overlay (HUD),
    /// its drawing cache and the flag that stops a long render.
    /// </summary>
    public abstract class OsgRenderTargetBase : IRenderTarget
    {
        private readonly DrawingCache m_DrawingCache = new DrawingCache();
        private readonly DefaultCancelRenderingImpl m_CancelRendering = new DefaultCancelRenderingImpl();

        protected OsgRenderTargetBase()
        {
            DrawingArea = new DrawingArea();
            HUD = new OsgHudRef();
            EnableHUD = true;
        }

        /// <summary>Gets or sets the size of the view drawn.</summary>
        public DrawingArea DrawingArea { get; set; }

        /// <summary>Gets or sets the viewport the target draws for.</summary>
        public ViewportBase Viewport { get; set; }

        /// <summary>Gets the overlay the view draws its texts and tooltips on.</summary>
        public OsgHudRef HUD { get; private set; }

        /// <summary>Gets or sets whether the overlay is drawn over the scene (off for pictures of the view).</summary>
        public bool EnableHUD { get; set; }

        /// <summary>Gets the cache the handlers record their drawing of each object in.</summary>
        public IDrawingCache DrawingCacheRegister
        {
            get { return m_DrawingCache; }
        }

        /// <summary>Gets the flag the handlers check to stop a long render early.</summary>
        public CancelRendering CancelRendering
        {
            get { return m_CancelRendering; }
        }

        /// <summary>Starts a render: the handlers then add the objects they are handed to the scene.</summary>
        public virtual void BeginRendering()
        {
            // The renderer's scene is kept between renders; nothing to set up here.
        }

        /// <summary>Ends a render: the scene is drawn at the view's next frame.</summary>
        public virtual void EndRendering()
        {
            // The renderer draws the scene at the view's next frame.
        }
    }
}
