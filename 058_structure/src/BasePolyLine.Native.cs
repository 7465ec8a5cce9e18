using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BasePolyLine
    {
        /// <summary>
        /// Adds the polyline's points (BaseSectPoint, kept by the polyline's owner) to the list in
        /// their order.
        /// </summary>
        public unsafe void CopyPoints(System.Collections.ArrayList points)
        {
            foreach (System.IntPtr point in NativeRecord.Get<System.Collections.Generic.List<System.IntPtr>>(m_native, "Points") ?? new System.Collections.Generic.List<System.IntPtr>())
                points.Add(new BaseSectPoint((CBaseSectPoint*)point));
        }

        /// <summary>
        /// Frees the native polyline once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }
    }
}
