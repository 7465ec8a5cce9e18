/*
 * Renders solids through a DGN render target, creating one level per rendering pass in the solid
 * attributes' fill colour. The level stays in m_level until EndRendering sets it to 0, and the
 * render target reference lives for the same span. The vertex and texture callbacks overridden
 * here have empty bodies, and Dispose releases the level handle after the base class.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;
using Quadri.Math;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    public unsafe class DgnSolidRenderHandler : SolidRenderHandlerBase
    {
        protected DgnRenderTarget m_renderTarget;

        protected readonly LevelRecordHandle m_level;

        protected DgnEntityList *m_ents;

        protected IndexedTriangleSet3D *m_tin;

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // A target that is not a DgnRenderTarget leaves m_renderTarget null, and createLevel
            // would then throw.
            m_renderTarget = (renderTarget as DgnRenderTarget);
            LevelRecordHandle level = default(LevelRecordHandle);
            // The level colour comes from the solid attributes' FilledColor.
            Color filledColor = m_SolidAttributes.FilledColor;
            m_renderTarget.createLevel(ref level, this, filledColor, true);
            // The pointer moves from the temporary handle into m_level. The temporary is disposed
            // whether or not the transfer throws, and the catch rethrows after that cleanup.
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

        public override void vertex2D(double x, double y)
        {
        }

        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
        }

        public override void vertex4D(double x, double y, double z, double w)
        {
        }

        public override void beginTexture(FeatureBuiltinTextureWrapper texture)
        {
        }

        public override void endTexture()
        {
        }

        public override string Description
        {
            get
            {
                string replacement = "Dgn Solid render handler";
                return replacement;
            }
        }

        /// <summary>
        /// An explicit dispose (A_0 true) runs the hook, then base.Dispose(true), then disposes the
        /// level handle. Each step sits in a finally, so later steps still run if an earlier one
        /// throws. The finalizer path skips the level handle.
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
