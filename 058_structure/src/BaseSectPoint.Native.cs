using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseSectPoint
    {
        /// <summary>
        /// A new section point (number, x and y 0) that this wrapper owns and frees.
        /// </summary>
        public unsafe BaseSectPoint() : this(NativeRecord.New<CBaseSectPoint>())
        {
            m_bdeleteUnmanaged = true;
        }

        /// <summary>
        /// Frees the native section point once, and only when this wrapper owns it.
        /// </summary>
        private unsafe void WDispose(bool disposing)
        {
            if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
                NativeHeap.Delete(m_native);
            m_native = null;
            m_disposed = true;
        }

        /// <summary>
        /// One of the road points the section point is tied to (0 the reference road point, 1 and
        /// 2 the first and second road point).
        /// </summary>
        private unsafe void SetGeomDataValue(int index, double value)
        {
            NativeRecord.Set(m_native, "GeomData" + index, value);
        }
    }
}
