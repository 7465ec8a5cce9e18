using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native blasted round: one advance of a tunnel face, logged on a diary item.
	/// </summary>
	public class Round : IDisposable
	{
		private unsafe CRound* m_native;

		private bool m_deleteNative;

		public unsafe Round(CRound* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		public unsafe CRound* GetNative()
		{
			return m_native;
		}

		/// <summary>
		/// Frees the native round once, and only when this wrapper owns it.
		/// </summary>
		public unsafe void WDispose()
		{
			if (m_deleteNative && m_native != null)
				NativeHeap.Delete(m_native);
			m_native = null;
		}

		public void Dispose()
		{
			WDispose();
			GC.SuppressFinalize(this);
		}
	}
}
