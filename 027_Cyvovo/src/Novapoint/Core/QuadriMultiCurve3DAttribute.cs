/*
 * Wraps a 3D multi-curve spatial attribute that is readable but cannot be assigned through
 * SetValue.
 */
using System;
using nvdb;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public partial class QuadriMultiCurve3DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriMultiCurveSet m_MultiCurves;
        /// <summary>
        /// Generic readers receive the MultiCurves property rather than raw geometry.
        /// </summary>
        public override object GetValue()
        {
            return MultiCurves;
        }

        /// <summary>
        /// Always throws InvalidOperationException, whatever value is passed.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        unsafe internal QuadriMultiCurve3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
