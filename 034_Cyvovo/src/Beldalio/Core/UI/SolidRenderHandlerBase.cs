/*
 * Abstract base for solid handlers: subclasses implement primitive and texture drawing and report
 * which DrawMode they use. The base holds SolidDrawingAttrs, created on first read and mirrored
 * into m_DrawAttrs. Before each Render it passes the UseBuiltinTexture setting to the filter when
 * that filter is a QuadriToDrawPrimitiveFilter.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class SolidRenderHandlerBase : RenderHandlerBase,IDrawTexture
	{
        /// <summary>
        /// Whether a subclass draws boundaries, surface patches, or both; the code in this class
        /// does not read it.
        /// </summary>
        public enum DrawMode
        {
            DrawBoundariesOnly,
            DrawSurfacePatchesOnly,
            DrawBothBoundariesAndSurfacePatches
        }
        protected DrawingAttrsBase m_DrawAttrs;
		protected SolidDrawingAttrs m_SolidAttributes;


		public SolidRenderHandlerBase()
		{
		}

		public override DrawingAttributes DrawingAttributes
		{
			get { return DrawAttrs; }
			set
			{
				// Values that are not SolidDrawingAttrs become null, and the next read creates
				// defaults.
				SolidDrawingAttrs solidAttrs = value as SolidDrawingAttrs;
				m_SolidAttributes = solidAttrs;
				m_DrawAttrs = solidAttrs;
			}
		}


        public override string Name => "Solid";


        /// <summary>
        /// Both accessors delegate to the private methods at the end of the class.
        /// </summary>
        public SolidDrawingAttrs DrawAttrs { get => GetSolidDrawingAttrs();
            set => SetSolidDrawingAttrs(value);
        }

       
       
        public abstract DrawMode Mode {get;}

		public abstract void beginDrawPrimitive(DrawPrimitiveType primitiveType);
		public abstract void vertex2D(double x, double y);
		public abstract void vertex3D(double x, double y, double z);
		public abstract void vertex3DWithUndefinedZ(double x, double y, double z);
		public abstract void vertex4D(double x, double y, double z, double w);
		public abstract void index(uint index);
		public abstract void endDrawPrimitive();

		public abstract void beginTexture(FeatureBuiltinTextureWrapper builtinTexture);
		public abstract void endTexture();

        /// <summary>
        /// Called by the Owner (RenderEngine).
        /// </summary>
        /// <param name="objectItem"></param>
        /// <param name="args"></param>
        public override void Render(IObjectItem objectItem, RenderArgs args)
        {
            // With any other filter type, the texture setting is not passed on.
            QuadriToDrawPrimitiveFilter qdpFilter = m_RenderFilter as QuadriToDrawPrimitiveFilter;
            if (null != qdpFilter)
            {
                // Set on every Render, so a change to UseBuiltinTexture takes effect for the next
                // object. Reading DrawAttrs creates defaults if none were set.
                qdpFilter.UseBuiltinTextures = DrawAttrs.UseBuiltinTexture;
            }

            base.Render(objectItem, args);
        }

		/// <summary>
		/// Nothing is released; the disposing flag is passed to the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Clean up managed resources. 
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					// Clean up unmanaged resources.
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

        #region Methods

        private SolidDrawingAttrs GetSolidDrawingAttrs()
        {
            if (null == m_SolidAttributes)
            {
                m_SolidAttributes = new SolidDrawingAttrs();
            }

            m_DrawAttrs = m_SolidAttributes;
            return m_SolidAttributes;
        }

        private void SetSolidDrawingAttrs(SolidDrawingAttrs value)
        {
            m_SolidAttributes = value;
            m_DrawAttrs = value;
        }
        #endregion
    }
}
