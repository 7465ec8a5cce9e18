using System;
using Cyvovo.Core;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Wraps a native design curve segment set, exposing it as a typed pointer.
	/// </summary>
	public partial class QuadriDesignCurveSegmentSet : QuadriBaseSet
	{
		#region Unsafe members
		#endregion //Unsafe members

		/// <summary>
		/// Gets a pointer to the design curve segment set
		/// </summary>
		unsafe public IntPtr DesignCurveSegmentSetPtr
		{
			get {
				EnsureNotDisposed();
				// Wrapping the pointer does not extend its lifetime; it is only valid until this
				// set is disposed.
				return new IntPtr(NativeSet);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuadriDesignCurveSegmentSet"/> class.
		/// </summary>
		/// <param name="quadriModel">The quadri model.</param>
		/// <param name="project">The project.</param>
		/// <param name="objectPool">The object pool.</param>
		/// <param name="designCurveSegmentSet">The design curve segment set.</param>
		internal unsafe QuadriDesignCurveSegmentSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool,
			nvdb.DesignCurveSegmentSet* designCurveSegmentSet)
			: base(quadriModel,project,objectPool,(nvdb.GenericSet*)designCurveSegmentSet)
		{
		}

		internal unsafe nvdb.DesignCurveSegmentSet* NativeCurveSet
		{
			get {
                EnsureNotDisposed();
                // Checks for disposal on every access, because the native set is gone after
                // Dispose.
                return (nvdb.DesignCurveSegmentSet*)NativeSet;
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Both branches only delegate to the base class; this class holds no state of its own
			// to release.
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
