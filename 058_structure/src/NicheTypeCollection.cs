using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps the structure's native collection of niche types. The collection belongs to its
	/// structure unless the wrapper was made to own it.
	/// </summary>
	public class NicheTypeCollection : IDisposable
	{
		private unsafe CNicheTypeCollection* m_native;

		private bool m_deleteNative;

		public unsafe NicheTypeCollection(CNicheTypeCollection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		public unsafe void Dispose()
		{
			if (m_deleteNative && m_native != null)
				NativeHeap.Delete(m_native);
			m_native = null;
			GC.SuppressFinalize(this);
		}
	}
}
