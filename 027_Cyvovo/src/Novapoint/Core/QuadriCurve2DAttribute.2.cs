namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The rest of QuadriCurve2DAttribute: its curves, a set of their own on the attribute's geometry.
    /// </summary>
    public partial class QuadriCurve2DAttribute
    {
        /// <summary>
        /// The curves of the attribute.
        /// </summary>
        public unsafe QuadriCurveSet Curves
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_Curves)
                {
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    m_Curves = new QuadriCurveSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.CurveSet>(objectPool, NativeGeometry));
                }
                return m_Curves;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != m_Curves)
            {
                m_Curves.Dispose();
                m_Curves = null;
            }
            base.Dispose(disposing);
        }
    }
}
