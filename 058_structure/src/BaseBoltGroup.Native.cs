using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
    public partial class BaseBoltGroup
    {
        /// <summary>
        /// The native class of the element.
        /// </summary>
        public string ImplementationName
        {
            get { return "CBaseBoltGroup"; }
        }

        /// <summary>
        /// Frees the native bolt group once, and only when this wrapper owns it.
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
