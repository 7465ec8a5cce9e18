/*
 * Wraps a pointer to a native curb stone and reads and writes the road and pavement connection
 * point indices it uses. The constructor starts with m_bdeleteUnmanaged false, and the two Free
 * methods toggle it. Disposal goes Dispose, then DisposeManaged, then WDispose(false), while the
 * public WDispose passes true and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class BaseCurbStone : IDisposable
	{
		protected bool m_disposed;

		protected bool m_bdeleteUnmanaged;

		protected unsafe CBaseCurbStone* m_native;

		public unsafe BaseCurbStone(CBaseCurbStone* curbStone)
		{
			m_native = curbStone;
			m_bdeleteUnmanaged = false;
			m_disposed = false;
		}

		private void DisposeManaged()
		{
			WDispose(false);
		}

		public void WDispose()
		{
			WDispose(true);
			GC.SuppressFinalize(this);
		}

		public void DoNotFreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = false;
		}

		public void FreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = true;
		}

		public virtual unsafe CBaseCurbStone* GetNative()
		{
			return m_native;
		}

		public unsafe int GetRoadConnectionPointIndex()
		{
			return Module1.kbs(m_native);
		}

		public unsafe int GetPavementConnectionPointIndex()
		{
			return Module1.kbr(m_native);
		}

		/// <summary>
		/// The index is passed through unchecked; no range test happens on this side.
		/// </summary>
		public unsafe void SetRoadConnectionPointIndex(int idx)
		{
			Module1.kbo(m_native, idx);
		}

		public unsafe void SetPavementConnectionPointIndex(int idx)
		{
			Module1.kbp(m_native, idx);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
