/*
 * Collects cross-section points for a DWG presentation. The constructor creates a native layer,
 * and EndRendering deletes it. Each vertex call first sends its coordinates to the render target's
 * updateBox. The point is added only when that call returns false. Primitive type, index and
 * primitive-end calls are accepted and ignored. Section indexes are forwarded to the target.
 */
using System;
using Quadri.Math;
using Quadri.CommonTools;
using Quadri.Cyvovo.IO.WMF;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class CrossSectionPointRenderHandler : SectionPointRenderHandlerBase
    {
        /// <summary>
        /// Starts as null and is dereferenced by every vertex and section call, so it must be
        /// assigned before rendering begins.
        /// </summary>
        protected CrossSectionRenderTarget m_renderTarget;
        unsafe protected NativeLayer* m_layer;


        public unsafe CrossSectionPointRenderHandler() : base()
        {
            m_renderTarget = null;
            // The layer is owned by this handler from construction until EndRendering deletes it.
            m_layer = NativeLayer.create();
        }

        private void InternalDispose()
        {
            InternalFinalise();
        }

        public override unsafe void EndRendering()
        {
            NativeBase.Delete(m_layer);

            // Holds this instance alive until the native delete has finished, so finalisation
            // cannot overlap it.
            GC.KeepAlive(this);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // DWG present as does not use the primitiveType
        }

        public override void vertex2D(double x, double y)
        {
            // No z is available, so the box update uses the undefined value.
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
            // The given z is discarded: the box gets the undefined value and the point is added as
            // 2D.
            if (!m_renderTarget.updateBox(x, y, QuadriMath.getUndefinedValue()))
            {
                AddPoint(x, y);
            }
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // w is left out of the box update but passed on with the point.
            if (!m_renderTarget.updateBox(x, y, z))
            {
                AddPoint(x, y, z, w);
            }
        }
        
        public override void index(uint index)
        {
            // Not needed for DWG
        }
        
        public override bool sectionIndex(uint section)
        {
            return m_renderTarget.sectionIndex(section);
        }
        
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
            // not needed for 2D, only for positionining the texte
        }
        
        
        public override void endDrawPrimitive()
        {
            // not needed for DWG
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
            get { return "DWG Cross section point render handler"; }
        }
        
         /// <summary>
         /// When disposing, teardown and base.Dispose(true) run and the method returns. Otherwise
         /// InternalFinalise runs before base.Dispose(false). The finally blocks make the base call
         /// happen even if teardown throws.
         /// </summary>
         protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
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
