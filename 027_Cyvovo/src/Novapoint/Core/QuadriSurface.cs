using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriSurface holds information about a surface. A surface consists of a boundary (SurfaceSet) and collection of surface primitives (SurfacePatchSet).
	/// The surface classes are available in a set called QuadriSurfaceSet
	/// </summary>
	public class QuadriSurface : QuadriBase
	{
		#region Data members
		private QuadriSurfaceSet m_SurfaceSet;
		private QuadriCurveSet m_Curves;
		private QuadriCurveTypeSet m_CurveTypes;
		private QuadriSpatialPrimitiveSet m_SpatialPrimitives;
		private int m_IndexInSet;
		#endregion //Data members		

		#region Private functions
		// Finalize and dispose
		private void Quadri_Surface()
		{
			if (!this.IsDisposed())
			{
				// Get rid of managed resources
			}
		}
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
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
					this.Quadri_Surface();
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

		#region Public static functions
		/// <summary>
		/// Get the QuadriSurfaceBoundaryType as a nvdb.SurfaceBoundaryType
		/// </summary>
		/// <param name="boundaryType">the QuadriSurfaceBoundaryType to convert</param>
		/// <returns>the SurfaceBoundaryType as a nvdb.SurfaceBoundaryType</returns>
		public static unsafe nvdb.SurfaceBoundaryType GetNativeBoundaryType(QuadriSurfaceBoundaryType boundaryType)
		{
			// Matched by name, so the two enums need not share numbers. Any value not listed,
			// including a newly added member, gives SURFACEBOUNDARY_UNDEFINED_T instead of
			// throwing.
			if (boundaryType == QuadriSurfaceBoundaryType.BOUNDARYCURVE_T)
				return nvdb.SurfaceBoundaryType.SURFACEBOUNDARY_BOUNDARYCURVE_T;
			else if (boundaryType == QuadriSurfaceBoundaryType.POINTCLOUD_T)
				return nvdb.SurfaceBoundaryType.SURFACEBOUNDARY_POINTCLOUD_T;
			else if (boundaryType == QuadriSurfaceBoundaryType.UNKNOWN_T)
				return nvdb.SurfaceBoundaryType.SURFACEBOUNDARY_UNKNOWN_T;
			else if (boundaryType == QuadriSurfaceBoundaryType.SPATIALPRIMITIVE_T)
				return nvdb.SurfaceBoundaryType.SURFACEBOUNDARY_SPATIALPRIMITIVE_T;

			return nvdb.SurfaceBoundaryType.SURFACEBOUNDARY_UNDEFINED_T; // Illegal...
		}
		#endregion
	}
}
