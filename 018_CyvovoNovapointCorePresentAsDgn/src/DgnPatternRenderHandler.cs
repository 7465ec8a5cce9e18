/*
 * Connects pattern styles to a DGN render target as a render handler whose geometry callbacks have
 * empty bodies. It holds the target and two native handles, a level record and a pattern linkage.
 * EndRendering detaches all three, and disposal releases both handles after the base class.
 * Description returns the handler's fixed label.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public unsafe class DgnPatternRenderHandler : PatternStyleRenderHandlerBase
    {
        protected DgnRenderTarget m_renderTarget;

        protected readonly LevelRecordHandle m_level;

        protected readonly PatternLinkageHandle m_pattern;

        /// <summary>
        /// Clears the target reference and sets both handles to 0, so nothing from the finished
        /// pass carries into the next one. The handle objects themselves stay alive until Dispose.
        /// </summary>
        public override void EndRendering()
        {
            m_renderTarget = null;
            m_level.op_Assign(0L);
            m_pattern.op_Assign(0L);
        }

        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
        }

        public override void vertex2D(double x, double y)
        {
        }

        public override void vertex3D(double x, double y, double z)
        {
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
        }

        public override void index(uint i)
        {
        }

        public override void endDrawPrimitive()
        {
        }

        public override void EndRenderObject(IObjectItem item, TraversalType traversalType)
        {
        }

        public override string Description
        {
            get
            {
                string replacement = "Dgn Pattern render handler";
                return replacement;
            }
        }

        /// <summary>
        /// With A_0 true, the steps run in nested finally blocks in this order: local hook,
        /// base.Dispose(true), pattern handle, level handle. A throw at any step still lets the
        /// later steps run. With A_0 false, only the hook and base.Dispose(false) run, and the
        /// handle objects are left alone on the finalizer path.
        /// </summary>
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
                        try
                        {
                            ((IDisposable)m_pattern).Dispose();
                        }
                        finally
                        {
                            ((IDisposable)m_level).Dispose();
                        }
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
