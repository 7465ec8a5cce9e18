/*
 * Wraps a pointer to a native associated-file collection. The document count, the ID and the
 * Transact, Commit and Rollback calls each make one Module1 call with that pointer and return its
 * result unchanged. m_bdeleteUnmanaged starts false and is switched only by FreeUnmanagedResources
 * and DoNotFreeUnmanagedResources. Dispose() reaches WDispose(false) by way of Dispose(true) and
 * DisposeWrapper, while WDispose() calls WDispose(true) directly.
 */
using System;
using System.Runtime.InteropServices;


namespace structure
{
	public partial class AssociatedFileCollection : IDisposable
	{
		protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CAssociatedFileCollection* m_native;

		protected bool m_bdeleteUnmanaged;

		protected bool m_disposed;

		/// <summary>
		/// Stores the caller's pointer with m_bdeleteUnmanaged false. FreeUnmanagedResources must
		/// be called to set that flag.
		/// </summary>
		public unsafe AssociatedFileCollection(CyvoVo.Novapoint.DomainSupport.Structure.CAssociatedFileCollection* pNative)
		{
			m_native = pNative;
			m_bdeleteUnmanaged = false;
			m_disposed = false;
		}

		private void DisposeWrapper()
		{
			WDispose(false);
		}

		public unsafe int GetNumberOfDocuments()
		{
			int result = global::structure.Module1.jua(m_native);
			return result;
		}

		/// <summary>
		/// Transact, Commit and Rollback keep no state in this class, so calling them in a sensible
		/// order is left to the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Transact()
		{
			bool result = global::structure.Module1.jtv(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Commit()
		{
			bool result = global::structure.Module1.jtu(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Rollback()
		{
			bool result = global::structure.Module1.jtt(m_native);
			return result;
		}

		public unsafe int GetID()
		{
			int result = global::structure.Module1.jts(m_native);
			return result;
		}

		public unsafe CyvoVo.Novapoint.DomainSupport.Structure.CAssociatedFileCollection* GetNative()
		{
			CyvoVo.Novapoint.DomainSupport.Structure.CAssociatedFileCollection* result = m_native;
			return result;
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

		/// <summary>
		/// Only the true path does anything, sending control to DisposeWrapper.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				DisposeWrapper();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
