/*
 * Combines a line renderer and a point renderer behind one line-style handler. The constructor
 * builds the filter chain, a QuadriToDrawPrimitiveFilter with a registered draw visitor followed
 * by a LineStyleRenderFilter, and creates both sub-handlers through abstract factories. At
 * BeginRendering the handler's colour and line weight are copied into the sub-handlers. After
 * that, each IDrawBasicPrimitive call is routed by the primitive type recorded in
 * beginDrawPrimitive, and object and rendering lifecycle calls go to both sub-handlers. So
 * beginDrawPrimitive has to come before the vertex, index and end calls of a primitive.
 */
using System.Drawing;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.Math;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class LineStyleRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive
	{
		/// <summary>
		/// General-typed copy of the current attributes; the DrawAttrs getter and both setters keep
		/// it pointing at the same object as m_LineStyleAttributes.
		/// </summary>
		protected DrawingAttrsBase m_DrawAttrs;
		protected LineStyleDrawingAttrs m_LineStyleAttributes;

		/// <summary>
		/// Sub-handlers from CreateLineHandler and CreatePointHandler. The routing and lifecycle
		/// methods use them without null checks, so both factories have to return a handler.
		/// </summary>
		protected LineRenderHandlerBase m_LineRenderHandler;
		protected PointRenderHandlerBase m_PointRenderHandler;

		/// <summary>
		/// Set by beginDrawPrimitive and read by every later vertex, index and end call to choose
		/// the sub-handler; endDrawPrimitive does not reset it.
		/// </summary>
		protected DrawPrimitiveType m_CurrentPrimitive;



		/// <summary>
		/// Initializes a new instance of the LineStyleRenderHandlerBase class.
		/// </summary>
		public LineStyleRenderHandlerBase() : base()
		{
			m_LineStyleAttributes = null;

			// Stays true if any step below throws, so the finally block disposes the base before
			// the exception leaves the constructor.
			bool constructorThrew = true;
			try
			{
				QuadriToDrawPrimitiveFilter qdp = new QuadriToDrawPrimitiveFilter((RenderHandlerBase)this);
				qdp.registerDrawVisitor("QuadriDrawLinesNVDBVisitor", new QuadriDrawLinesNVDBVisitor());
				// LineStyleRenderFilter reads this handler's DrawAttrs each time it draws a line,
				// so attribute changes made after construction still apply.
				qdp.Next = new LineStyleRenderFilter(this);
				setFilter(qdp);

				// These factory calls are virtual calls made from the base constructor. A subclass
				// override therefore runs before the subclass constructor body, and only the
				// subclass's field initializers have run by then.
				m_LineRenderHandler = CreateLineHandler();
				if(null != m_LineRenderHandler)
				{
					// DrawingRuleNode is copied again in BeginRendering, so the value set here is
					// just the one present at construction.
					m_LineRenderHandler.DrawingRuleNode = DrawingRuleNode;
				}

				m_PointRenderHandler = CreatePointHandler();
				if(null != m_PointRenderHandler)
				{
					m_PointRenderHandler.DrawingRuleNode = DrawingRuleNode;
				}

				constructorThrew = false;
			}
			finally
			{
				if(constructorThrew)
				{
					base.Dispose(true);
				}
			}
		}


		protected abstract LineRenderHandlerBase CreateLineHandler();

		protected abstract PointRenderHandlerBase CreatePointHandler();

        /// <summary>
        /// Called by the Owner (RenderEngine).
        /// </summary>
        /// <param name="objectItem"></param>
        /// <param name="args"></param>
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
		{
			// The point handler is called before the ||, so it runs even when the line handler
			// already returned true. Example: line false and point true returns true; both false
			// returns false.
			bool anyHandledObject = m_LineRenderHandler.BeginRenderObject(objectItem, args, traversalType);
			anyHandledObject = m_PointRenderHandler.BeginRenderObject(objectItem, args, traversalType) || anyHandledObject;
			return anyHandledObject;
		}

		public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
		{
			// Line handler first, then point handler, the same order as in EndRendering.
			m_LineRenderHandler.EndRenderObject(objectItem, traversalType);
			m_PointRenderHandler.EndRenderObject(objectItem, traversalType);
		}

		public override void EndRendering()
		{
			m_LineRenderHandler.EndRendering();
			m_PointRenderHandler.EndRendering();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Both branches only drop the sub-handler references, without disposing the
				// sub-handlers. They pass the same disposing flag to the base in finally, so the
				// base runs even if the clearing fails.
				try
				{
					// Clean up managed resources. 
					m_LineRenderHandler = null;
					m_PointRenderHandler = null;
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
					m_LineRenderHandler = null;
					m_PointRenderHandler = null;
				}
				finally
				{					
					base.Dispose(false);
				}
			}
		}

        #region LineStyleRenderHandler Members

        public override DrawingAttributes DrawingAttributes
        {
            // Reads through DrawAttrs, so a default LineStyleDrawingAttrs is created on first
            // access.
            get => DrawAttrs;
            set
            {
                // The as-cast yields null for any other attribute type; both fields then become
                // null and the next DrawAttrs read replaces them with fresh defaults.
                LineStyleDrawingAttrs lsAttrs = value as LineStyleDrawingAttrs;
                m_LineStyleAttributes = lsAttrs;
                m_DrawAttrs = lsAttrs;
            }

        }

        public override string Name => "LineStyle";


        public LineStyleDrawingAttrs DrawAttrs
        {
            get
            {
                // Lazy creation. m_DrawAttrs is reassigned on every read, so it follows the
                // current object even after m_LineStyleAttributes is changed directly.
                if (null == m_LineStyleAttributes)
                {
                    m_LineStyleAttributes = new LineStyleDrawingAttrs();
                }
                m_DrawAttrs = m_LineStyleAttributes;
                return m_LineStyleAttributes;
            }
            set
            {
                m_LineStyleAttributes = value;
                m_DrawAttrs = value;
            }
        }
        #endregion

        #region IDrawBasicPrimitive Members

        public virtual void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // Indexed and non-indexed forms go to the same sub-handler, which receives the
            // original type so it can tell them apart.
            m_CurrentPrimitive = primitiveType;

            switch (primitiveType)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.beginDrawPrimitive(primitiveType);
                    break;
                // Any other type, for example TEXT, reaches neither sub-handler, and the vertex
                // calls that follow are dropped too.
                default:
                    break;
            }

        }

        /// <summary>
        /// Same routing as beginDrawPrimitive. A vertex sent without a preceding beginDrawPrimitive
        /// goes wherever the last recorded type points.
        /// </summary>
        public virtual void vertex2D(double x, double y)
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.vertex2D(x, y);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.vertex2D(x, y);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.vertex2D(x, y);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.vertex2D(x, y);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.vertex2D(x, y);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.vertex2D(x, y);
                    break;
                default:
                    break;
            }
        }

        public virtual void vertex3D(double x, double y, double z)
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.vertex3D(x, y, z);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.vertex3D(x, y, z);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.vertex3D(x, y, z);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.vertex3D(x, y, z);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.vertex3D(x, y, z);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.vertex3D(x, y, z);
                    break;
                default:
                    break;
            }
        }

        public virtual void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.vertex3DWithUndefinedZ(x, y, z);
                    break;
                default:
                    break;
            }
        }

        public virtual void vertex4D(double x, double y, double z, double w)
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.vertex4D(x, y, z, w);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.vertex4D(x, y, z, w);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.vertex4D(x, y, z, w);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.vertex4D(x, y, z, w);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.vertex4D(x, y, z, w);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.vertex4D(x, y, z, w);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Indices are forwarded even for non-indexed types; the sub-handler decides what to do
        /// with them.
        /// </summary>
        public virtual void index(uint index)
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.index(index);
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.index(index);
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.index(index);
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.index(index);
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.index(index);
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.index(index);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Closes the primitive on the sub-handler that received its beginDrawPrimitive, as long as
        /// m_CurrentPrimitive was not changed in between.
        /// </summary>
        public virtual void endDrawPrimitive()
        {
            switch (m_CurrentPrimitive)
            {
                case DrawPrimitiveType.POINTS:
                    m_PointRenderHandler.endDrawPrimitive();
                    break;
                case DrawPrimitiveType.POINTS_INDEXED:
                    m_PointRenderHandler.endDrawPrimitive();
                    break;
                case DrawPrimitiveType.LINES:
                    m_LineRenderHandler.endDrawPrimitive();
                    break;
                case DrawPrimitiveType.LINES_INDEXED:
                    m_LineRenderHandler.endDrawPrimitive();
                    break;
                case DrawPrimitiveType.LINE_STRIP:
                    m_LineRenderHandler.endDrawPrimitive();
                    break;
                case DrawPrimitiveType.LINE_STRIP_INDEXED:
                    m_LineRenderHandler.endDrawPrimitive();
                    break;
                default:
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Called by the Owner (RenderEngine).
        /// </summary>
        /// <param name="rt"></param>
        public override void BeginRendering(IRenderTarget rt)
        {

            // Reading DrawAttrs here creates default attributes if none were set. Colour and
            // weight are copied before each sub-handler's BeginRendering, so they are in place
            // when that handler starts.
            Color dummy = DrawAttrs.Color;
            m_LineRenderHandler.DrawAttrs.Color = dummy;
            m_LineRenderHandler.DrawAttrs.LineWeight = DrawAttrs.LineWeight;
            m_LineRenderHandler.DrawingRuleNode = DrawingRuleNode;
            m_LineRenderHandler.BeginRendering(rt);

            Color pointColor = DrawAttrs.Color;
            m_PointRenderHandler.DrawAttrs.Color = pointColor;
            // Point size follows the line weight: a line weight of 3 gives PointSize 3.
            m_PointRenderHandler.DrawAttrs.PointSize = DrawAttrs.LineWeight;
            m_PointRenderHandler.DrawingRuleNode = DrawingRuleNode;
            m_PointRenderHandler.BeginRendering(rt);
        }
    }
}
