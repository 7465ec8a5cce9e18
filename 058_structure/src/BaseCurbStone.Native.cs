using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseCurbStone
    {
        /// <summary>
        /// The curb stone's cross-section: its outline's points as x, y, x, y... (the stone's own
        /// list, edited in place).
        /// </summary>
        public unsafe System.Collections.ArrayList GetShape()
        {
            if (!NativeRecord.Has(m_native, "Shape"))
                NativeRecord.Set(m_native, "Shape", new System.Collections.ArrayList());
            return NativeRecord.Get<System.Collections.ArrayList>(m_native, "Shape");
        }

        /// <summary>
        /// A copy of the curb stone with its shape and connection points, owned by the new wrapper.
        /// </summary>
        public unsafe BaseCurbStone CloneElement()
        {
            BaseCurbStone copy = new BaseCurbStone(NativeRecord.Clone(m_native));
            copy.m_bdeleteUnmanaged = true;
            return copy;
        }

        public unsafe string GetName()
        {
            return NativeRecord.Get<string>(m_native, "Name") ?? "";
        }

        /// <summary>
        /// Frees the native curb stone once, and only when this wrapper owns it.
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
