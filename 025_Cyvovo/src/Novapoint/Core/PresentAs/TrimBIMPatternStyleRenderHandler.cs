/*
 * Renders pattern-style geometry into a TrimBIM target by passing every call on to a
 * TrimBIMLineRenderHandler, so patterns are written as plain lines. The line colour and weight
 * come from the pattern style's own attributes. BeginRendering must run first, because it creates
 * the line handler and copies those attributes into it. Every later call goes straight through to
 * that handler, which holds all per-object state.
 */
using log4net.Appender;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Geometry;
using Cyvovo.Novapoint.Core.IO.Export.IFC.Common;
using Cyvovo.Novapoint.Core.MultiModelSupport;
using Cyvovo.Novapoint.Core.PresentationTools;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Novapoint.Core.UI.Filters;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    internal class TrimBIMPatternStyleRenderHandler : PatternStyleRenderHandlerBase
    {
        /// <summary>
        /// Null until BeginRendering assigns it, and replaced on each BeginRendering, so that call
        /// must come before any other override.
        /// </summary>
        TrimBIMLineRenderHandler m_LineHandler;

        public TrimBIMPatternStyleRenderHandler()
        {
            // Uses the same rejection setting as the point and solid TrimBIM handlers.
            RejectGeometries = RejectGeometriesT.RejectMosaikSupportGeometries;
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            m_LineHandler = new TrimBIMLineRenderHandler();
            
            // Only colour and line weight are carried over from the pattern style; any other line
            // attribute keeps whatever value the line handler itself sets.
            var attrs = m_LineHandler.DrawingAttributes as LineDrawingAttrs;
            attrs.Color = m_PatternStyleAttrs.Color;
            attrs.LineWeight = m_PatternStyleAttrs.LineWeight;

            // The attributes are assigned before this call, so they already hold when the line
            // handler begins.
            m_LineHandler.BeginRendering(renderTarget);
        }

        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // The line handler decides whether the object is rendered, and its answer is returned
            // unchanged.
            return m_LineHandler.BeginRenderObject(objectItem, args, traversalType);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType stylePrimitiveType)
        {
            m_LineHandler.beginDrawPrimitive(stylePrimitiveType);
        }

        public override void endDrawPrimitive()
        {
            m_LineHandler.endDrawPrimitive();
        }

        public override void vertex2D(double x, double y)
        {
            m_LineHandler.vertex2D(x, y);
        }

        public override void vertex3D(double x, double y, double z)
        {
            m_LineHandler.vertex3D(x, y, z);
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            m_LineHandler.vertex3DWithUndefinedZ(x, y, z);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            m_LineHandler.vertex4D(x, y, z, w);
        }

        public override void index(uint index)
        {
            m_LineHandler.index(index);
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
            m_LineHandler.EndRenderObject(item, traversalType);
        }

        public override void EndRendering()
        {
            m_LineHandler.EndRendering();
        }

        public override string Description
        {
            get
            {
                return "TrimBIM pattern style render handler";
            }
        }
    }
}
