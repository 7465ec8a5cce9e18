/*
 * Wraps a 2D multi-surface spatial attribute and offers its geometry as a QuadriMultiSurfaceSet
 * that is built on first access, cached and disposed with the attribute. SetValue always throws
 * InvalidOperationException.
 */
using System;
using nvdb;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriMultiSurface2DAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriMultiSurfaceSet m_MultiSurfaces;

        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The surfaces of the attribute: one surface for each of its parts, the part its outer ring.
        /// </summary>
        public unsafe QuadriMultiSurfaceSet MultiSurfaces
        {
            get
            {
                EnsureNotDisposed();
                // On first access this creates a new object pool, allocates in it a native
                // multi-surface set from NativeGeometry, and wraps both. Later accesses return the
                // cached set.
                if (null == m_MultiSurfaces)
                {
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    m_MultiSurfaces = new QuadriMultiSurfaceSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.MultiSurfaceSet>(objectPool, NativeGeometry));
                }
                return m_MultiSurfaces;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the disposing path releases the cached set, and it clears the field afterwards.
            if (disposing && null != m_MultiSurfaces)
            {
                m_MultiSurfaces.Dispose();
                m_MultiSurfaces = null;
            }
            base.Dispose(disposing);
        }

        unsafe internal QuadriMultiSurface2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
