/*
 * Wraps a 2D curve spatial attribute and offers its geometry as a design curve, which is built on
 * first use and cached. The attribute cannot be assigned through SetValue.
 */
using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriDesignCurve2DAttribute : QuadriBaseSpatialAttribute
    {
        /// <summary>
        /// Built from NativeGeometry by DesignCurve and released in Dispose; null before first use
        /// and after disposal.
        /// </summary>
        private QuadriDesignCurve m_designCurve;

        /// <summary>
        /// Always throws InvalidOperationException, whatever value is passed.
        /// </summary>
        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The design curve of the attribute, along the points of its geometry.
        /// </summary>
        public QuadriDesignCurve DesignCurve
        {
            get
            {
                EnsureNotDisposed();
                // Created once from the geometry on first access; later reads return the same
                // object.
                if (null == m_designCurve)
                {
                    m_designCurve = QuadriDesignCurve.Create(Model, Project, NativeGeometry);
                }
                return m_designCurve;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases the cached curve and clears the field; the
            // finalizer path leaves it alone.
            if (disposing && null != m_designCurve)
            {
                m_designCurve.Dispose();
                m_designCurve = null;
            }
            base.Dispose(disposing);
        }

        unsafe internal QuadriDesignCurve2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
