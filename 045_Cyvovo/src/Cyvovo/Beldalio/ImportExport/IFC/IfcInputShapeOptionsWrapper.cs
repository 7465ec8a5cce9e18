/*
 * Wraps a native pointer to IfcInputShapeOptions, exposing its leading byte as a boolean flag and
 * a native reset; disposal calls only the empty dispose or finalize hook.
 */
using System;

namespace Cyvovo.Beldalio.ImportExport.IFC {
	public partial class IfcInputShapeOptionsWrapper : IDisposable {
		protected unsafe IfcInputShapeOptions* m_shapeOptions;
		
		/// <summary>
		/// Every member dereferences this pointer as stored, so it must remain valid while the
		/// wrapper is used.
		/// </summary>
		internal unsafe IfcInputShapeOptionsWrapper(IfcInputShapeOptions* shapeOptions) {
			m_shapeOptions = shapeOptions;
		}
		
		private void OnFinalize() {
		}
		
		private void OnDispose() {
		}
		
		public unsafe void Reset() {
			NativeMethods.ResetShapeOptions(m_shapeOptions);
		}
		
		public unsafe System.Boolean IsDefined {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get {
				// Any nonzero first byte reads as true.
				return *((System.Byte*)m_shapeOptions) != 0;
			}
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set {
				*((System.Boolean*)m_shapeOptions) = value;
			}
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean disposing) {
			if (disposing) {
				OnDispose();
			} else {
				OnFinalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			// Keeps any finalizer from running the teardown again.
			System.GC.SuppressFinalize(this);
		}
	}
}
