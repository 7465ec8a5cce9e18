/*
 * Collects cross-section surface geometry for a DWG presentation. Each vertex call first passes
 * its coordinates to the render target's updateBox. The point is added only when that call returns
 * false. Texture, object and section-item calls are accepted without effect, and section indexes
 * go to the target. The handler reports a simple fill-and-edge draw mode but supplies no edge line
 * handler. EndRendering deletes the native layer, and disposal always finishes in the base
 * Dispose.
 */
using System;
using Quadri.Math;
using Quadri.CommonTools;
using Quadri.Novapoint.UI;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class CrossSectionSurfaceRenderHandler : SectionSurfaceRenderHandlerBase
    {
        /// <summary>
        /// Dereferenced by every vertex and section call, so it must be set before rendering
        /// starts.
        /// </summary>
        protected CrossSectionRenderTarget m_renderTarget;

        /// <summary>
        /// Native layer released by EndRendering.
        /// </summary>
        unsafe protected NativeLayer* m_layer;

        unsafe protected Polygon3D* m_polygon;
        unsafe protected LineString3D* m_curHole;
        unsafe protected IndexedTriangleSet3D* m_tin;
        unsafe protected std.SizedBlock24I* m_boundaries;
        unsafe protected std.SizedBlock24D* m_patchs;

        private void InternalDispose()
        {
            InternalFinalise();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Returning here still runs base.Dispose(true) in the finally block, so
                    // InternalFinalise below is reached only when finalising.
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

        #region IRenderHandler Members

        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, RenderArgs args,
            TraversalType traversalType)
        {
            return true;
        }

        public override void beginTexture(
            FeatureBuiltinTextureWrapper builtinTexture)
        {
        }

        public override void vertex2D(double x, double y)
        {
            // A 2D vertex has no height, so the box gets the undefined value.
            if (!m_renderTarget.updateBox(x, y, QuadriMath.getUndefinedValue()))
            {
                AddPoint(x, y);
            }
        }

        public override void vertex3D(double x, double y, double z)
        {
            if (!m_renderTarget.updateBox(x, y, z))
            {
                AddPoint(x, y, z);
            }
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            // Both the box update and the stored point drop the given z.
            if (!m_renderTarget.updateBox(x, y, QuadriMath.getUndefinedValue()))
            {
                AddPoint(x, y); // z is not used by the surface
            }
        }
        
        public override void vertex4D(double x, double y, double z, double w)
        {
            // z takes part in the box update and the point; only w is dropped.
            if (!m_renderTarget.updateBox(x, y, z))
            {
                AddPoint(x, y, z); // w is not used with surface
            }
        }

        public override bool sectionIndex(uint section)
        {
            return m_renderTarget.sectionIndex(section);
        }
        
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
            // not needed for 2D, only used by elevationItem
        }
        
        public override void endTexture()
        {
        }

        public override void EndRenderObject(Cyvovo.Core.Model.IObjectItem item,
            TraversalType traversalType)
        {
        }

        public override unsafe void EndRendering()
        {
            NativeBase.Delete(m_layer);

            // Prevents finalisation of this handler until the native delete has returned.
            GC.KeepAlive(this);
        }

        #endregion

        public override string Description
        {
            get { return "DWG Cross section surface render handler"; }
        }

        /// <summary>
        /// Fixed for every surface drawn by this handler, whatever the object.
        /// </summary>
        public override Cyvovo.Novapoint.Core.UI.SurfaceRenderHandlerBase.DrawMode Mode { get { return DrawMode.SimpleFillEdge; } }

        protected override Cyvovo.Novapoint.Core.UI.LineRenderHandlerBase getEdgeRenderHandler()
        {
            // No separate line handler is given for edges.
            return null;
        }
    }
}
