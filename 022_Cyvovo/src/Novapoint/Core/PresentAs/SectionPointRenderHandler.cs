/*
 * Renders long-section points into a DWG layer. The constructor allocates and zeroes an unmanaged
 * slot for the layer pointer, and each vertex callback then adds one point. 2D and undefined-Z
 * input are placed at z = 0 and the 4D weight is dropped, while primitive, index and section
 * callbacks are accepted but otherwise ignored. EndRendering passes the layer to
 * NativeDwgModule.EndLayer, and Dispose releases native state whether or not it is called
 * explicitly. The factory hands out a new handler per request under the type name "PointSection".
 */
using System;

using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using log4net;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class LongSectionPointRenderHandler : SectionPointRenderHandlerBase
    {
        /// <summary>
        /// Allocates sizeof(long), eight bytes, of unmanaged memory for m_layer and zeroes it
        /// before any layer is begun. The constructed flag lets the finally block dispose the base
        /// object whenever anything before the flag is set throws.
        /// </summary>
        public unsafe LongSectionPointRenderHandler()
        {
            bool constructed = false;
            try
            {
                m_renderTarget = null;
                m_layer = (NativeLayer*)Marshal.AllocHGlobal(sizeof(long));
                *(long*)m_layer = 0;
                // Keeps the object reachable until m_layer has been allocated and zeroed.
                GC.KeepAlive(this);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        private void destroy()
        {
            destory_native();
        }

        #region Implementation of SectionPointRenderHandlerBase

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

        public override void EndRendering()
        {
            unsafe
            {
                NativeDwgModule.EndLayer(this.m_layer, null);
                // Keeps this handler reachable until EndLayer has finished with m_layer, so
                // finalization cannot release native state mid-call.
                GC.KeepAlive((object)this);
            }
        }

        /// <summary>
        /// The primitive type is ignored; each vertex call adds a point on its own.
        /// </summary>
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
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
            // An undefined z becomes 0: (5, 7, 3) adds the point (5, 7, 0).
            this.AddPoint(x, y, 0);
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
            // The weight is dropped, not divided out: (2, 4, 6, 2) adds the point (2, 4, 6).
            this.AddPoint(x, y, z);
        }
        /// <summary>
        /// Index data is ignored; points come only from the vertex calls.
        /// </summary>
        public override void index(uint index)
        {
        }

        [return : MarshalAs(UnmanagedType.U1)]
        public override bool sectionIndex(uint section)
        {
            // Every section is accepted; the one-byte boolean marshaling matches the base
            // signature.
            return true;
        }
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
        }
        public override void endDrawPrimitive()
        {
        }
        #endregion

        #region Implementation of ObjectRenderProcessPlugin

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args,
            TraversalType traversalType)
        {
            return true;
        }

        public override void EndRenderObject(Cyvovo.Core.Model.IObjectItem item, TraversalType traversalType)
        {
        }

        public override string Description {
            get {
                return "DWG Cross section point render handler";
                }
            }
        #endregion

        #region Members
        protected LongSectionRenderTarget m_renderTarget;
        protected unsafe NativeLayer* m_layer;

        #endregion
    }

    public class LongSectionPointRenderHandlerFactory : Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandlerFactory
    {
        /// <summary>
        /// Each call builds a new handler, and each handler allocates its own layer slot in its
        /// constructor.
        /// </summary>
        public virtual Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandler CreateRenderHandler()
        {
            return new LongSectionPointRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "PointSection";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default PointSection Render Handler for DWG Cross Section";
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
