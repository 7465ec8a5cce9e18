using System;
using nvdb;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Spatial attribute holding a solid. Its value cannot be replaced through the generic
    /// SetValue.
    /// </summary>
    public class QuadriSolidAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriSolid m_Solid;

        /// <summary>
        /// Always throws, so assigning a solid through SetValue is not supported.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriSolidAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
