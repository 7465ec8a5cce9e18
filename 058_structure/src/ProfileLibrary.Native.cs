using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class ProfileLibrary
    {
        /// <summary>
        /// Frees the native profile library once, and only when this wrapper owns it.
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
