/*
 * Renders long-section surfaces into a DWG layer. Each vertex callback adds a point, with 2D and
 * undefined-Z input at z = 0 and the 4D weight dropped. Texture, section and object callbacks
 * accept everything and do nothing more. The handler reports capped-edges mode yet returns no edge
 * handler. EndRendering passes the layer to NativeDwgModule.EndLayer, and Dispose releases native
 * state whether or not it is called explicitly.
 */
using System;

using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using log4net;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class LongSectionSurfaceRenderHandler : SectionSurfaceRenderHandlerBase
    {
        private void destroy()
        {
            destory_native();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    destroy();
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
                    destory_native();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        [return : MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args,
            TraversalType traversalType)
        {
            // Every object is accepted for rendering, whatever the traversal type.
            return true;
        }


        #region Implementation of SectionSurfaceRenderHandlerBase

        /// <summary>
        /// Texture begin and end do nothing; only vertex positions are passed on.
        /// </summary>
        public override void beginTexture(FeatureBuiltinTextureWrapper builtinTexture)
        {
        }


        public override void vertex2D(double x, double y)
        {
            this.AddPoint(x, y, 0);
        }

        public override void vertex3D(double x, double y, double z)
        {
            this.AddPoint(x, y, z);
        }
        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            // The given z is discarded: (5, 7, 3) adds the point (5, 7, 0).
            this.AddPoint(x, y, 0);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // The weight is dropped, not divided out: (2, 4, 6, 2) adds (2, 4, 6), not (1, 2, 3).
            this.AddPoint(x, y, z);
        }
        [return : MarshalAs(UnmanagedType.U1)]
        public override bool sectionIndex(uint section)
        {
            // Returns true for every section index.
            return true;
        }
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
        }



        public override void endTexture()
        {
        }

        public override void EndRendering()
        {
            unsafe
            {
                NativeDwgModule.EndLayer(this.m_layer, null);
                // Keeps this handler reachable until EndLayer returns, so finalization cannot
                // release native state while m_layer is still in use.
                GC.KeepAlive((object)this);
            }
        }

        public override string Description {
            get {
                return "DWG Cross section surface render handler";
                }
            }

        /// <summary>
        /// Always reports capped-edges mode, whatever the input.
        /// </summary>
        public override SurfaceRenderHandlerBase.DrawMode Mode {
            get {
                return SurfaceRenderHandlerBase.DrawMode.SURFACE_MODE_CAPPED_EDGES;
                }
            }
        #endregion

        #region Implementation of SurfaceRenderHandlerBase

        protected override LineRenderHandlerBase getEdgeRenderHandler()
        {
            // No separate edge handler is supplied, even though Mode asks for capped edges.
            return null;
        }
        #endregion

        #region Members
        protected LongSectionRenderTarget m_renderTarget;
        protected unsafe NativeLayer* m_layer;
       
        /// <summary>
        /// Native Quadri.Math pointers for a polygon, a line string and an indexed triangle set.
        /// </summary>
        protected unsafe Quadri.Math.Polygon3D* m_polygon;
        protected unsafe Quadri.Math.LineString3D* m_curHole;
        protected unsafe Quadri.Math.IndexedTriangleSet3D* m_tin;
        protected unsafe SizedBlock24I* m_boundaries;
        protected unsafe SizedBlock24D* m_patchs;
        #endregion
    }

    public class LongSectionSurfaceRenderHandlerFactory : IRenderHandlerFactory
    {
        public virtual IRenderHandler CreateRenderHandler()
        {
            // Returns a new surface handler on every call; the factory holds no state.
            return new LongSectionSurfaceRenderHandler();
        }
        public virtual string RenderHandlerType
        {
            get
            {
                return "Surface";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Surface Render Handler for DWG Cross Section";
            }
        }

        public virtual DrawingAttributes DefaultDrawingAttributes
        {
            get
            {
                return null;
            }
        }
    }
}
