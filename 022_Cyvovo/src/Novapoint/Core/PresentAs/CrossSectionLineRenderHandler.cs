/*
 * Collects cross-section line vertices for a DWG presentation. Each vertex call first passes its
 * coordinates to the render target's updateBox. The vertex is appended to this handler only when
 * that call returns false. beginDrawPrimitive records the primitive type, section calls go
 * straight to the target, and EndRendering releases the native layer. Dispose runs the internal
 * teardown on either path and always ends in the base Dispose, even if teardown throws.
 */
using System;
using Quadri.Math;
using Quadri.CommonTools;
using Quadri.Novapoint.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class CrossSectionLineRenderHandler : SectionLineRenderHandlerBase
    {
        /// <summary>
        /// Receives every vertex and section call, so it must be set before the first vertex
        /// arrives or the vertex methods throw.
        /// </summary>
        protected CrossSectionRenderTarget m_renderTarget;
        /// <summary>
        /// Native layer pointer, freed in EndRendering.
        /// </summary>
        unsafe protected NativeLayer* m_layer;
        unsafe protected std.SizedBlock24H* m_vertices3D;
        unsafe protected std.SizedBlock24G* m_vertices2D;

        unsafe protected std.SizedBlock24V* m_indexes;

        /// <summary>
        /// Last type passed to beginDrawPrimitive; overwritten by each new primitive.
        /// </summary>
        protected DrawPrimitiveType m_primitiveType;

        private void InternalDispose()
        {
            InternalFinalise();
        }

        public override unsafe void EndRendering()
        {
            NativeBase.Delete(m_layer);

            // Keeps this object reachable until the native delete returns, so the finalizer cannot
            // run while the layer is being freed.
            GC.KeepAlive(this);
        }

 

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            m_primitiveType = primitiveType;
        }

        public override void vertex2D(double x, double y)
        {
            // A 2D vertex has no height, so the box update gets the undefined value instead of a
            // z.
            if (!m_renderTarget.updateBox(x, y, QuadriMath.getUndefinedValue()))
            {
                AppendVertex(x, y);
            }
        }

        public override void vertex3D(double x, double y, double z)
        {
            if (!m_renderTarget.updateBox(x, y, z))
            {
                AppendVertex(x, y, z);
            }
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            // The supplied z is ignored: the box gets the undefined value and only x and y are
            // appended.
            if (!m_renderTarget.updateBox(x, y, QuadriMath.getUndefinedValue()))
            {
                AppendVertex(x, y);
            }
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // w is not part of the box update but is kept in the appended vertex.
            if (!m_renderTarget.updateBox(x, y, z))
            {
                AppendVertex(x, y, z, w);
            }
        }

        public override bool sectionIndex(uint section)
        {
            return m_renderTarget.sectionIndex(section);
        }

        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
            // not needed for 2D, only for positionining the texte
        }

        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, RenderArgs args,
            TraversalType traversalType)
        {
            return true;
        }

        public override void EndRenderObject(Cyvovo.Core.Model.IObjectItem item,
            TraversalType traversalType)
        {
        }

        public override string Description
        {
            get { return "DWG Cross section line render handler"; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The return still runs the finally block, so this path calls
                    // base.Dispose(true) and skips the InternalFinalise call below.
                    InternalDispose();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                InternalFinalise();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
