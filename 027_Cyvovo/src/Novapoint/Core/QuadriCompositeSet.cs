using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The QuadriCompositeSet is a set that contains ordered QuadriComposite objects.
	/// The set can be iterated by using the functions First(), Last(), Next() and Previous().
	/// The QuadriCompositeSet has the properties Count,AtTop and AtBottom.
	/// </summary>
	public class QuadriCompositeSet : QuadriBaseSet
	{
		#region Data members
		#endregion

		#region Private functions
		// Finalize and dispose
		private void Quadri_CompositeSet()
		{
		}
		#endregion

		#region Additional internal functions (in nvdb)
		#endregion

		#region Public functions
		#endregion

		#region Properties
		/// <summary>
		/// Get the pointer to the pure nvdb structure
		/// </summary>
		/// <returns>the pointer to the pure nvdb structure</returns>
		public unsafe IntPtr CompositeSetPtr
		{
			get
			{
				// Check object state
				this.EnsureNotDisposed();

				// The disposed check comes before the address is read. Holding the IntPtr does not
				// keep this set alive.
				IntPtr res = new IntPtr(this.NativeSet);

				return res;
			}
		}
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriCompositeSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.CompositeSet* compositeSet)
			: base(quadriModel, project, objectPool, (nvdb.GenericSet*)compositeSet)
		{
		}

		/// <summary>
		/// Release the resources held by this object
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Own cleanup runs inside try so that base.Dispose(true) still runs if it throws. The
			// finalizer path only calls the base.
			if (disposing)
			{
				try
				{
					this.Quadri_CompositeSet();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
		#endregion

		#region Internal properties
		/// <summary>
		/// Get the pure nvdb structure
		/// </summary>
		/// <returns>the pure nvdb structure</returns>
		internal unsafe nvdb.CompositeSet* NativeCompositeSet
		{
			get
			{
				// Check object state
				this.EnsureNotDisposed();

				// Reads back as the composite set type that the constructor passed in as a generic
				// set.
				return (nvdb.CompositeSet*)this.NativeSet;
			}
		}
		#endregion

		#region Public constructor
		#endregion

		#region Public static functions
		private unsafe nvdb.CompositeType ConvertQuadriCompositeTypeToNative(QuadriCompositeType compositeType)
		{
			// A plain enum cast with no range check. It relies on both enums using the same
			// numbers, and an unmatched value passes through unchanged.
			return (nvdb.CompositeType)compositeType;
		}
		private QuadriCompositeType ConvertCompositeTypeToQuadri(nvdb.CompositeType compositeType)
		{
			return (QuadriCompositeType)compositeType;
		}
		#endregion

		#region Public properties
		#endregion
	}
}
