using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// One surface primitive of a surface, kept in a surface patch set. It converts patch types to
	/// their native form.
	/// </summary>
	public class QuadriSurfacePatch : QuadriBase
	{
		#region Data members
		private QuadriSurfacePatchSet m_SurfacePatchSet;
		private int m_IndexInSet;
		#endregion  Data members

		#region
		// Finalize and dispose
		private void Quadri_SurfacePatch()
		{
			if (!this.IsDisposed())
			{
				// Get rid of managed resources
			}
		}
		#endregion

		#region Public static functions
		/// <summary>
		/// Get the QuadriSurfacePatchType as a nvdb.SurfacePatchType
		/// </summary>
		/// <param name="surfacePatchType">the QuadriSurfacePatchType to convert</param>
		/// <returns>the QuadriSurfacePatchType as a nvdb.SurfacePatchType</returns>
		public static unsafe nvdb.SurfacePatchType GetNativeSurfacePatchType(QuadriSurfacePatchType surfacePatchType)
		{
			// Matched by name, so the two enums need not share numbers. Any value not listed gives
			// SURFACEPATCH_UNDEFINED_T instead of throwing.
			if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_POINTCLOUD_4D_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_POINTCLOUD_4D_T;
			else if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_POLYGON_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_POLYGON_T;
			else if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_TIN_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_TIN_T;
			else if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_POINTCLOUD_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_POINTCLOUD_T;
			else if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_GRID_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_GRID_T;
			else if (surfacePatchType == QuadriSurfacePatchType.SURFACEPATCH_ASSOCIATION_T)
				return nvdb.SurfacePatchType.SURFACEPATCH_ASSOCIATION_T;

			return nvdb.SurfacePatchType.SURFACEPATCH_UNDEFINED_T; // Illegal...
		}
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		/// <summary>
		/// The kind of the patch: the engine keeps a patch as the rings of a polygon, so it is a plane (polygon) patch.
		/// </summary>
		public QuadriSurfacePatchType GetSurfacePatchType()
		{
			this.EnsureNotDisposed();
			return QuadriSurfacePatchType.SURFACEPATCH_POLYGON_T;
		}
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
		internal QuadriSurfacePatch(QuadriModel quadriModel, QuadriProjectBase project, QuadriSurfacePatchSet surfacePatchSet, int indexInSet)
			: base(quadriModel, project)
		{
			m_SurfacePatchSet = surfacePatchSet;
			m_IndexInSet = indexInSet;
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
					this.Quadri_SurfacePatch();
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

		#region Public constructor
		#endregion		
	}
}
