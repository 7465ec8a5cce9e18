using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Spatial attribute holding a 3D multi-point. Its value cannot be replaced through the generic
    /// setter.
    /// </summary>
    public class QuadriMultiPoint3DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriMultiPointSet m_MultiPoints;

        /// <summary>
        /// Always throws, so assigning a multi-point through SetValue is not supported.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriMultiPoint3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
