/*
 * Renders long-section lines into a DWG layer. beginDrawPrimitive records the current primitive
 * type, and each vertex callback appends x, y and z, with 2D and undefined-Z input flattened to z
 * = 0 and the 4D weight dropped. Every section and every object is accepted, and EndRendering
 * passes the layer to NativeDwgModule.EndLayer. Dispose releases native state on both the
 * disposing and non-disposing paths before the base class is disposed. The factory creates a new
 * handler per request under the type name "Line".
 */
using System;

using System.Runtime.InteropServices;

using log4net;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public partial class LongSectionLineRenderHandler : SectionLineRenderHandlerBase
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


        #region Implementation of SectionLineRenderHandlerBase

        public override void EndRendering()
        {
            unsafe
            {
                NativeDwgModule.EndLayer(this.m_layer, null);
                // Keeps this handler reachable until EndLayer returns. Otherwise the garbage
                // collector could finalize it and release native state while m_layer is still in
                // use.
                GC.KeepAlive((object)this);
            }
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // Only records the type for the vertices that follow; nothing is emitted here.
            this.m_primitiveType = primitiveType;
        }
        
        public override void vertex2D(double x, double y)
        {
            this.AppendVertex(x, y, 0);
        }

        public override void vertex3D(double x, double y, double z)
        {
            this.AppendVertex(x, y, z);
        }
        /// <summary>
        /// The given z is discarded: (5, 7, 3) is appended as (5, 7, 0).
        /// </summary>
        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            this.AppendVertex(x, y, 0);
        }

        /// <summary>
        /// w is ignored rather than divided out: (2, 4, 6, 2) is appended as (2, 4, 6), not (1, 2,
        /// 3).
        /// </summary>
        public override void vertex4D(double x, double y, double z, double w)
        {
            this.AppendVertex(x, y, z);
        }
        /// <summary>
        /// Returns true for every section; U1 marshals the result as a one-byte boolean.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public override bool sectionIndex(uint section)
        {
            return true;
        }
        public override void currentSectionItem(ISectionItemWrapper sectionItem)
        {
        }


        #endregion

        #region Implementation of ObjectRenderProcessPlugin

        /// <summary>
        /// Accepts every object regardless of traversal type or render arguments.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(Cyvovo.Core.Model.IObjectItem objectItem, 
            Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args,
            TraversalType traversalType)
        {
            return true;
        }

        public override void EndRenderObject(Cyvovo.Core.Model.IObjectItem item, TraversalType traversalType)
        {
        }

        public override string Description {
            get {
                return "DWG Cross section line render handler";
                }
            }
        #endregion

        #region Members
        protected LongSectionRenderTarget m_renderTarget;
        protected unsafe NativeLayer* m_layer;
       
        protected unsafe SizedBlock24H* m_vertices3D;
        protected unsafe SizedBlock24G* m_vertices2D;
        protected unsafe SizedBlock24V* m_indexes;

        protected DrawPrimitiveType m_primitiveType;
        #endregion
    }

    public class LongSectionLineRenderHandlerFactory : IRenderHandlerFactory
    {
        /// <summary>
        /// Returns a new handler on every call; the factory itself holds no state.
        /// </summary>
        public virtual Cyvovo.Core.UI.ObjectRenderSystem.IRenderHandler CreateRenderHandler()
        {
            return new LongSectionLineRenderHandler();
        }

        public virtual string RenderHandlerType
        {
            get
            {
                return "Line";
            }
        }

        public virtual string RenderHandlerDescription
        {
            get
            {
                return "Default Line Render Handler for DWG Cross Section";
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
