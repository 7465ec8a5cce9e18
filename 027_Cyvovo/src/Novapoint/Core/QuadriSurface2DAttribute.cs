using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Spatial attribute for a 2D surface, tracking both surfaces and their patches. The generic
    /// setter is rejected.
    /// </summary>
    public class QuadriSurface2DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriSurfaceSet m_Surfaces;
        private QuadriSurfacePatchSet m_Patches;

        /// <summary>
        /// Always throws, so the surface is never written through the untyped SetValue.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriSurface2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
