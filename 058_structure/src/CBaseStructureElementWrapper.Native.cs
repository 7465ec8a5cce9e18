using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class CBaseStructureElementWrapper
	{
		/// <summary>
		/// Frees the native element once, and only when this wrapper owns it (FreeUnmanagedResources).
		/// </summary>
		protected virtual unsafe void WDispose(bool disposing)
		{
			if (!m_disposed && m_native != null && m_bdeleteUnmanaged)
				NativeHeap.Delete(m_native);
			m_native = null;
			m_disposed = true;
		}
	}
}
