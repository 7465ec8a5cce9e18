/*
 * Wraps a 3D multi-point spatial attribute and offers its points as a QuadriMultiPointSet that is
 * built on first access, cached and disposed with the attribute. SetValue always throws
 * InvalidOperationException.
 */
using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriMultiPoint3DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriMultiPointSet m_MultiPoints;

        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The points of the attribute: one point set for each of its parts.
        /// </summary>
        public unsafe QuadriMultiPointSet MultiPoints
        {
            get
            {
                EnsureNotDisposed();
                // On first access this creates a new object pool, allocates in it a native
                // multi-point set from NativeGeometry, and wraps both. Later accesses return the
                // cached set.
                if (null == m_MultiPoints)
                {
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    m_MultiPoints = new QuadriMultiPointSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.MultiPointSet>(objectPool, NativeGeometry));
                }
                return m_MultiPoints;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases the cached set, and it clears the field afterwards.
            if (disposing && null != m_MultiPoints)
            {
                m_MultiPoints.Dispose();
                m_MultiPoints = null;
            }
            base.Dispose(disposing);
        }

        unsafe internal QuadriMultiPoint3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
