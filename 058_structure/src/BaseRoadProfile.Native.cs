using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseRoadProfile
    {
        /// <summary>
        /// Frees the native profile once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }

        /// <summary>
        /// The road surface point with the number (0 the reference line's point); null without one.
        /// The profile keeps the point.
        /// </summary>
        public unsafe BaseSectPoint GetRoadPoint(double no)
        {
            CBaseSectPoint* point = NativeMethods.BRPF_GetRoadPoint(m_native, no);
            return point == null ? null : new BaseSectPoint(point);
        }
    }
}
