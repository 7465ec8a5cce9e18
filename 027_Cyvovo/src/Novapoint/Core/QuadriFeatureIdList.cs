/*
 * Exposes a native nvdb.FeatureIdConversionSet pointer through a pooled managed wrapper.
 * FeatureIdListPtr checks for disposal before handing the pointer out as an IntPtr. Dispose(true)
 * runs DisposeUnmanaged, and the finally block makes sure the pooled base is disposed even if that
 * call throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using log4net;

namespace Cyvovo.Novapoint.Core
{
	public partial class QuadriFeatureIdList : QuadriPooledObject
	{
		public ILog m_Log;

		private unsafe nvdb.FeatureIdConversionSet* m_FeatureIdList;

		public unsafe IntPtr FeatureIdListPtr
		{
			get
			{
				EnsureNotDisposed();
				var result = (IntPtr)m_FeatureIdList;
				return result;
			}
		}

		internal unsafe nvdb.FeatureIdConversionSet* NativeFeatureIdList
		{
			get
			{
				// Unlike FeatureIdListPtr, this accessor skips the EnsureNotDisposed check.
				return m_FeatureIdList;
			}
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
		protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
					DisposeUnmanaged();
				}
				finally
				{
					// always call Pooled objects dispose
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
