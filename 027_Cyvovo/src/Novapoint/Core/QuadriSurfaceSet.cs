using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The QuadriSurfaceSet is a set that contains ordered QuadriSurface objects.
	/// </summary>
	public class QuadriSurfaceSet : QuadriBaseSet
	{
		#region Data members
		private unsafe nvdb.SpatialAttributeTypeSet* m_SpatialAttributeTypeSet;
		private QuadriSurfacePatchSet m_SurfacePatches;
		#endregion

		#region Private functions
		// Finalize and dispose
		private void Quadri_SurfaceSet()
		{
		}
		#endregion

		#region Additional internal functions (in nvdb)
		/// <summary>
		/// A set of its own on <paramref name="surfaces"/>: the rings of each surface, its outer ring first.
		/// </summary>
		internal static unsafe QuadriSurfaceSet Create(QuadriModel quadriModel, QuadriProjectBase project, double[][][][] surfaces)
		{
			nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
			return new QuadriSurfaceSet(quadriModel, project, objectPool, nvdb.ObjectPool.Allocate<nvdb.SurfaceSet>(objectPool, surfaces));
		}
		#endregion

		#region Public functions
		/// <summary>
		/// Get the surface at the given index
		/// </summary>
		/// <param name="index">the index of the surface in the set</param>
		/// <returns>the surface at the index</returns>
		public QuadriSurface GetSurfaceAt(int index)
		{
			this.EnsureNotDisposed();
			return new QuadriSurface(this.Model, this.Project, this, index);
		}

		/// <summary>
		/// The patches of the surfaces: the engine keeps a surface as its rings, so each surface is one plane
		/// (polygon) patch of those rings.
		/// </summary>
		public unsafe QuadriSurfacePatchSet SurfacePatches
		{
			get
			{
				this.EnsureNotDisposed();
				nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
				return new QuadriSurfacePatchSet(this.Model, this.Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.SurfacePatchSet>(objectPool, nvdb.NativeStore.Get<System.Collections.IList>(this.NativeSet)));
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Get the pointer to the pure nvdb structure
		/// </summary>
		/// <returns>the pointer to the pure nvdb structure</returns>
		public unsafe IntPtr SurfaceSetPtr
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
		internal unsafe QuadriSurfaceSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.SurfaceSet* surfaceSet)
			: base(quadriModel, project, objectPool, (nvdb.GenericSet*)surfaceSet)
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
					this.Quadri_SurfaceSet();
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
		internal unsafe nvdb.SurfaceSet* NativeSurfaceSet
		{
			get
			{
				// Check object state
				this.EnsureNotDisposed();

				// Reads back as the surface set type that the constructor passed in as a generic
				// set.
				return (nvdb.SurfaceSet*)this.NativeSet;
			}
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
