using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Spatial attribute holding a 3D multi-surface. Its value cannot be replaced through the
    /// generic setter.
    /// </summary>
    public class QuadriMultiSurface3DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriMultiSurfaceSet m_MultiSurfaces;

        /// <summary>
        /// Always throws, so assigning a multi-surface through SetValue is not supported.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriMultiSurface3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
