using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Spatial attribute for a 3D surface, tracking surfaces, surface types and patches. The
    /// generic setter is rejected.
    /// </summary>
    public class QuadriSurface3DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriSurfaceSet m_Surfaces;
        private QuadriSurfaceTypeSet m_SurfaceTypes;
        private QuadriSurfacePatchSet m_Patches;

        /// <summary>
        /// Always throws, so the surface is never written through the untyped SetValue.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriSurface3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
