/*
 * Renders surfaces through a DGN render target. BeginRendering picks one level colour according to
 * fill mode and stores the created level in m_level. When the attributes carry a texture, it also
 * creates a named material and keeps its name in m_matName. EndRendering drops the target and the
 * level but keeps the material name. This class supplies no edge handler, and Dispose releases the
 * level handle after the base class.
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
    public unsafe class DgnSurfaceRenderHandler : SurfaceRenderHandlerBase
    {
        protected DgnRenderTarget m_renderTarget;

        protected readonly LevelRecordHandle m_level;

        protected DgnEntityList *m_ents;

        protected IndexedTriangleSet3D *m_tin;

        protected string m_matName;

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // Must be a DgnRenderTarget; otherwise the field is null and createLevel throws.
            m_renderTarget = (renderTarget as DgnRenderTarget);
            LevelRecordHandle outlineLevel = default(LevelRecordHandle);
            LevelRecordHandle filledLevel = default(LevelRecordHandle);
            // Only one level is made per pass: a filled surface uses FilledColor and an unfilled
            // one uses Color. Both branches copy the level pointer into m_level and dispose their
            // temporary handle on success or failure.
            if (m_SurfaceAttrs.Filled)
            {
                Color color = m_SurfaceAttrs.FilledColor;
                m_renderTarget.createLevel(ref filledLevel, this, color, true);
                try
                {
                    OdDgLevelTableRecord* ptr = filledLevel.op_Implicit();
                    m_level.op_Assign(ptr);
                }
                catch
                {
                    filledLevel.Dispose();
                    throw;
                }
                filledLevel.Dispose();
            }
            else
            {
                Color color = m_SurfaceAttrs.Color;
                m_renderTarget.createLevel(ref outlineLevel, this, color, true);
                try
                {
                    OdDgLevelTableRecord* ptr = outlineLevel.op_Implicit();
                    m_level.op_Assign(ptr);
                }
                catch
                {
                    outlineLevel.Dispose();
                    throw;
                }
                outlineLevel.Dispose();
            }
            // Reset on every pass, so a material name from an earlier pass is not kept when the
            // current attributes have no texture.
            m_matName = null;
            // A null, empty or whitespace-only texture means no material; for example, Texture = "
            // " leaves m_matName null.
            if (!string.IsNullOrWhiteSpace(m_SurfaceAttrs.Texture))
            {
                // The material always gets FilledColor, even for an unfilled surface whose level
                // used Color.
                Color color = m_SurfaceAttrs.FilledColor;
                m_matName = m_renderTarget.createMaterial(m_SurfaceAttrs.Texture, m_SurfaceAttrs.TextureResolution, color, true);
            }
        }

        public override void beginTexture(FeatureBuiltinTextureWrapper texture)
        {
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

        public override void endTexture()
        {
        }

        public override void EndRendering()
        {
            m_renderTarget = null;
            m_level.op_Assign(0L);
        }

        public override string Description
        {
            get
            {
                string replacement = "Dgn Surface render handler";
                return replacement;
            }
        }

        /// <summary>
        /// Returns null, so this class provides no line handler for surface edges.
        /// </summary>
        protected override LineRenderHandlerBase getEdgeRenderHandler()
        {
            LineRenderHandlerBase replacement = null;
            return replacement;
        }

        /// <summary>
        /// With A_0 true, the hook, base.Dispose(true) and the level handle run in that order
        /// through nested finally blocks. With A_0 false, only the hook and base.Dispose(false)
        /// run.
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
