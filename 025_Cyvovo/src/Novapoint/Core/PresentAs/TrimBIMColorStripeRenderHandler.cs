/*
 * Color stripe handler for the TrimBIM target that produces no output: it declines every object it
 * is offered, and all its primitive and vertex callbacks are empty, so color stripes add nothing
 * to the exported model.
 */
using System;
using System.Drawing;
using Tekla.Common.Geometry;
using Brimeto.Technology.TrimBim;
using Brimeto.Technology.TrimBim.Builder;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Vector3 = Tekla.Common.Geometry.Vector3;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    internal class TrimBIMColorStripeRenderHandler : ColorStripeRenderHandlerBase
    {
        public TrimBIMColorStripeRenderHandler()
        {
            // Uses RejectGeometriesT.All, as the TrimBIM line handler also does.
            RejectGeometries = RejectGeometriesT.All;
        }

        public override bool BeginRenderObject( IObjectItem objectItem, RenderArgs args, TraversalType traversalType )
        {
            // The && false makes this return false for every traversal type, Symbol included, so
            // every object is reported as not to be rendered by this handler.
            return traversalType != TraversalType.Symbol && false;
        }

        public override void EndRendering()
        {
        }

        public override void beginDrawPrimitive( DrawPrimitiveType primitiveType )
        {
        }

        public override void endDrawPrimitive()
        {
        }

        public override void vertex2D( double x, double y )
        {
        }

        public override void vertex3D( double x, double y, double z )
        {
        }

        public override void vertex3DWithUndefinedZ( double x, double y, double z )
        {
        }

        public override void vertex4D( double x, double y, double z, double w )
        {
        }

        public override void index( UInt32 index )
        {
        }

        public override void EndRenderObject( IObjectItem item, TraversalType traversalType )
        {
        }

        public override void BeginRendering( IRenderTarget renderTarget )
        {
            return;
        }

        public override string Description
        {
            get { return "TrimBIM Color stripe render handler"; }
        }
    }
}
