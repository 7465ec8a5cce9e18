using System;
using Cyvovo.Core;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Wraps a native multi-curve set, exposing it as a typed pointer.
	/// </summary>
	public class QuadriMultiCurveSet : QuadriBaseSet
	{
		#region Unsafe members
		/// <summary>
		/// Never assigned or read in the code shown.
		/// </summary>
		unsafe private nvdb.SpatialAttributeTypeSet*	m_SpatialAttributeTypeSet;
		#endregion //Unsafe members

		/// <summary>
		/// Gets a pointer to the MultiCurveSet 
		/// </summary>
		unsafe public IntPtr MultiCurveSetPtr
		{
			get {
				EnsureNotDisposed();
				// The returned pointer is only valid while this set has not been disposed.
				return new IntPtr(NativeMultiCurveSet);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadriMultiCurveSet"/> class.
		/// </summary>
		/// <param name="quadriModel">The quadri model.</param>
		/// <param name="project">The project.</param>
		/// <param name="objectPool">The object pool.</param>
		/// <param name="multiCurveSet">The multi curveSet.</param>
		internal unsafe QuadriMultiCurveSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool,
			nvdb.MultiCurveSet* multiCurveSet)
			: base(quadriModel,project,objectPool,(nvdb.GenericSet*)multiCurveSet)
		{
		}

		internal unsafe nvdb.MultiCurveSet* NativeMultiCurveSet
		{
			get {
				EnsureNotDisposed();
				return (nvdb.MultiCurveSet*)NativeSet;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Both branches only delegate to the base class; this class releases nothing of its
			// own.
			if (A_0)
			{
				try
				{
				}
				finally
				{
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
