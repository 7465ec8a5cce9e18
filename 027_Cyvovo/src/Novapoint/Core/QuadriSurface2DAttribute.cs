/*
 * Wraps a 2D surface spatial attribute and offers its geometry both as a surface set and as that
 * set's patches. Both are built on first use, cached and disposed with the attribute. SetValue
 * always throws InvalidOperationException.
 */
using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSurface2DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriSurfaceSet m_Surfaces;
        private QuadriSurfacePatchSet m_Patches;

        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The surfaces of the attribute: one surface of the attribute's rings, or none while it has no geometry.
        /// </summary>
        public QuadriSurfaceSet Surfaces
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_Surfaces)
                {
                    double[][][] geometry = NativeGeometry;
                    // All stored rings go into one surface, so 3 stored rings give 1 surface of 3
                    // rings. No rings gives an empty set rather than one surface with nothing in
                    // it.
                    m_Surfaces = QuadriSurfaceSet.Create(Model, Project, geometry.Length == 0 ? new double[0][][][] : new[] { geometry });
                }
                return m_Surfaces;
            }
        }

        /// <summary>
        /// The patches of the attribute's surfaces.
        /// </summary>
        public QuadriSurfacePatchSet Patches
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_Patches)
                {
                    // Reading Patches first also builds and caches Surfaces, because the patches
                    // come from that set.
                    m_Patches = Surfaces.SurfacePatches;
                }
                return m_Patches;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Both caches are released only on the disposing path, surfaces first and then
            // patches, and each field is cleared.
            if (disposing && null != m_Surfaces)
            {
                m_Surfaces.Dispose();
                m_Surfaces = null;
            }
            if (disposing && null != m_Patches)
            {
                m_Patches.Dispose();
                m_Patches = null;
            }
            base.Dispose(disposing);
        }

        unsafe internal QuadriSurface2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
