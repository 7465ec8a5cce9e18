/*
 * A base wrapper that holds a native structure-element pointer, which can be read and replaced
 * through the virtual Native property. Its FreeUnmanagedResources property only reads and writes
 * m_bdeleteUnmanaged. Dispose() goes through Dispose(true) and DisposeWrapper to WDispose(false).
 */
using System;
using System.Runtime.InteropServices;


namespace structure
{
	public partial class CBaseStructureElementWrapper : IBaseStructureElementWrapper
	{
		protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.IStructureElement* m_native;

		protected bool m_bdeleteUnmanaged;

		protected bool m_disposed;

		public unsafe CBaseStructureElementWrapper(CyvoVo.Novapoint.DomainSupport.Structure.IStructureElement* m_pNative)
		{
			m_native = m_pNative;
			m_bdeleteUnmanaged = false;
			m_disposed = false;
		}

		/// <summary>
		/// Leaves m_native null and both flags false, so Native must be assigned before the pointer
		/// is used.
		/// </summary>
		public CBaseStructureElementWrapper()
		{
		}

		private void DisposeWrapper()
		{
			WDispose(false);
		}

		/// <summary>
		/// Derived wrappers can override this. The version here calls WDispose(true) and suppresses
		/// finalization.
		/// </summary>
		public virtual void WDispose()
		{
			WDispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual bool FreeUnmanagedResources
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = m_bdeleteUnmanaged;
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_bdeleteUnmanaged = value;
			}
		}

		public virtual unsafe CyvoVo.Novapoint.DomainSupport.Structure.IStructureElement* Native
		{
			get
			{
				CyvoVo.Novapoint.DomainSupport.Structure.IStructureElement* result = m_native;
				return result;
			}
			set
			{
				m_native = value;
			}
		}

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
