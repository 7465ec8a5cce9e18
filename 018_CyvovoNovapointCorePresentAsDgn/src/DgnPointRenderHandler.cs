/*
 * Renders point features through a DGN render target. BeginRendering binds the handler to the
 * target and asks it for a level in the point attributes' colour, keeping that level in m_level
 * for the pass. EndRendering drops the target and sets the level handle to 0, and
 * BeginRenderObject accepts every object. Dispose releases the level handle after the base class.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public unsafe class DgnPointRenderHandler : PointRenderHandlerBase
    {
        protected DgnRenderTarget m_renderTarget;

        protected readonly LevelRecordHandle m_level;

        protected Point2DBuffer *m_2dpoints;

        protected Point3DBuffer *m_3dpoints;

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The as-cast yields null for any other kind of target, and the createLevel call below
            // would then throw, so the caller must pass a DgnRenderTarget.
            m_renderTarget = (renderTarget as DgnRenderTarget);
            LevelRecordHandle level = default(LevelRecordHandle);
            Color color = m_PointAttributes.Color;
            m_renderTarget.createLevel(ref level, this, color, true);
            // The local handle only carries the new level out of createLevel. Its raw pointer is
            // copied into m_level, and the local is disposed both on success and, before the
            // rethrow, on failure.
            try
            {
                OdDgLevelTableRecord* ptr = level.op_Implicit();
                m_level.op_Assign(ptr);
            }
            catch
            {
                level.Dispose();
                throw;
            }
            level.Dispose();
        }

        public override void EndRendering()
        {
            m_renderTarget = null;
            m_level.op_Assign(0L);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
        }

        public override void index(uint i)
        {
        }

        public override void endDrawPrimitive()
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Returning true lets every object through, whatever its item or traversal type.
            return true;
        }

        public override string Description
        {
            get
            {
                string replacement = "Dgn Point render handler";
                return replacement;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                try
                {
                    OnDispose();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        ((IDisposable)m_level).Dispose();
                    }
                }
            }
            else
            {
                try
                {
                    OnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void OnFinalize()
        {}

        private void OnDispose()
        {
            OnFinalize();
        }
    }
}
