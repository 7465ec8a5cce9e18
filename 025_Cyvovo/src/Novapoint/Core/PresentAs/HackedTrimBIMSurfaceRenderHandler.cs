using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.ModelObjects;
using Brimeto.Technology.TrimBim.Builder;
using System.IO;
using Cyvovo.Core.Math;
using Brimeto.Technology.TrimBim.Tools;
using Cyvovo.Novapoint.Core.IO.ObjectCodeIndex;


namespace Cyvovo.Novapoint.Core.PresentAs
{
	/// <summary>
	/// Work around for resolving the wierd cache state when rendering nested features in the same tree.
	/// 
	/// Path, profile, model, mesh etc. are considered completely independent, while in reality one view will use the same model cache object, regardless of being root or nested in path or any other object recursivly.
	/// A TIN can not be cached the same way.
	/// </summary>
	public class HackedTrimBIMSurfaceRenderHandler : SurfaceRenderHandlerBase
	{
		/// <summary>
		/// Handler that currently receives vertex calls; chosen per object in BeginRenderObject, so
		/// Mode and Description follow whichever handler was picked last.
		/// </summary>
		private SurfaceRenderHandlerBase m_ActiveRH;

		public override SurfaceRenderHandlerBase.DrawMode Mode
		{
			get {
				if (m_ActiveRH != null) return m_ActiveRH.Mode;

				// Before any object is begun the mode comes from the surface attributes; without
				// attributes no edge is drawn.
				if (m_SurfaceAttrs == null)
				{
					return DrawMode.NO_LINE;
				}

				if (m_SurfaceAttrs.DrawEdge && m_SurfaceAttrs.Filled)
				{
					return DrawMode.EDGE_FILLED;
				}

				if (m_SurfaceAttrs.DrawEdge)
				{
					return DrawMode.EDGE;
				}

				return DrawMode.NO_LINE;
			}
		}

		private TrimBIMSurfaceRenderHandler m_SurfaceRH = new TrimBIMSurfaceRenderHandler();
		private TrimBIMSurfaceRenderHandlerTriangleMesh m_BuiltinTextureRenderHandler = new TrimBIMSurfaceRenderHandlerTriangleMesh();

        /// <summary>
        /// Default Constructor
        /// </summary>
		public HackedTrimBIMSurfaceRenderHandler()
		{
			// Start on the plain surface handler so Description and Mode have a target before the
			// first object is begun.
			m_ActiveRH = m_SurfaceRH;
		}

        public override string Description
        {
            get {
            	return m_ActiveRH.Description;
            }
        }

        public override void BeginRendering (IRenderTarget renderTarget)
        {
        	// Both inner handlers are started up front because the choice between them is only
        	// made per object.
        	m_SurfaceRH.BeginRendering(renderTarget);
        	m_BuiltinTextureRenderHandler.BeginRendering(renderTarget);
			// Only the plain surface handler gets the drawing rule node.
			m_SurfaceRH.DrawingRuleNode = DrawingRuleNode;
		}

		public override bool BeginRenderObject (IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			/* Native (Nova) TIN rendering uses feature id to get a "pointer" into a builtin tin structure. 
			 * But the renderer does not guarantee to bring the item in each "begin"/"end"-call (but some i.e. Alignment, Surface, Corridor, has earlier) in the traversal. 
			 * They are rendered however and can then easily be cached. But if the surface is before the alignment in the tree, just changing the point "pointer"/id above will not work.
			 */
			var builtinTextures = FeatureBuiltinTextureWrapper.FromObjectItem(objectItem, DrawAttrs.UseBuiltinTexture);
            // Drawing attributes are copied to both handlers before choosing, so whichever one
            // becomes active sees the current object's attributes.
            m_SurfaceRH.DrawAttrs = DrawAttrs;
            m_BuiltinTextureRenderHandler.DrawAttrs = DrawAttrs;
			// No builtin texture means the plain surface path; otherwise the triangle mesh
			// handler, which can apply the texture, takes over.
			if (builtinTextures == null) {
				// The filter must be swapped together with the active handler, or the vertex calls
				// below would feed the handler that was active for the previous object.
				m_RenderFilter = m_SurfaceRH.HackRemoveMeGetRenderFilter();
				m_ActiveRH = m_SurfaceRH;
			}
            else
            {
				m_RenderFilter = m_BuiltinTextureRenderHandler.HackRemoveMeGetRenderFilter();

				m_ActiveRH = m_BuiltinTextureRenderHandler;
			}

			return m_ActiveRH.BeginRenderObject(objectItem, args, traversalType);
		}

		public override void EndRenderObject (IObjectItem objectItem, TraversalType traversalType)
		{
			// Ends on the handler chosen in BeginRenderObject; the two calls must pair up for the
			// same object.
			m_ActiveRH.EndRenderObject(objectItem, traversalType);
        }

        public override void EndRendering ()
        {
        	// Both handlers were begun, so both are ended regardless of which one was used last.
        	m_SurfaceRH.EndRendering();
        	m_BuiltinTextureRenderHandler.EndRendering();
		}
		
		// Make sure noone will use the base RenderFilter..
		// Foreward all calls to the concrete filter.
		public override void beginDrawPrimitive (DrawPrimitiveType primitiveType)
		{
			// Primitive and vertex calls bypass the base filter chain and go only to the filter of
			// the active handler.
			m_RenderFilter.beginDrawPrimitive(primitiveType);
		}

		public override void vertex2D (double x, double y)
		{
			m_RenderFilter.vertex2D(x, y);
		}

		public override void vertex3D (double x, double y, double z)
		{
			m_RenderFilter.vertex3D(x, y, z);
		}

		public override void vertex3DWithUndefinedZ (double x, double y, double z)
		{
			m_RenderFilter.vertex3DWithUndefinedZ(x, y, z);
		}

		public override void vertex4D (double x, double y, double z, double w)
		{
			m_RenderFilter.vertex4D(x, y, z, w);
		}

		public override void index (uint index)
		{
			m_RenderFilter.index(index);
		}
		
		public override void beginTexture (FeatureBuiltinTextureWrapper builtinTexture)
		{
			// Texture scope always goes to the mesh handler, even while the plain surface handler
			// is active.
			m_BuiltinTextureRenderHandler.beginTexture(builtinTexture);
		}

		public override void endTexture ()
		{
			m_BuiltinTextureRenderHandler.endTexture();
		}

		public override void endDrawPrimitive ()
		{
			m_RenderFilter.endDrawPrimitive();
		}

		protected override LineRenderHandlerBase getEdgeRenderHandler ()
		{
			return new TrimBIMLineRenderHandler ();
		}
	}
}
