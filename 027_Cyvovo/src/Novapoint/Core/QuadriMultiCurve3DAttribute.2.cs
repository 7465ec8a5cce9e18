namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriMultiCurve3DAttribute: its curves, a set of their own on the attribute's geometry.
    /// </summary>
    public partial class QuadriMultiCurve3DAttribute
    {
        /// <summary>
        /// The curves of the attribute.
        /// </summary>
        public unsafe QuadriMultiCurveSet MultiCurves
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_MultiCurves)
                {
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    m_MultiCurves = new QuadriMultiCurveSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.MultiCurveSet>(objectPool, NativeGeometry));
                }
                return m_MultiCurves;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_MultiCurves)
            {
                m_MultiCurves.Dispose();
                m_MultiCurves = null;
            }
            base.Dispose(disposing);
        }
    }
}
