using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;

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
				if (null != this.m_SpatialPrimitives)
				{
					this.m_SpatialPrimitives.Dispose();
					this.m_SpatialPrimitives = null;
				}
			}
		}
		#endregion

		#region Internal functions
		/// <summary>
		/// The rings of the surface as the engine keeps them: the points (x, y, z) of the outer ring, then of each hole
		/// </summary>
		internal unsafe double[][][] NativeRings
		{
			get
			{
				this.EnsureNotDisposed();
				return (double[][][])nvdb.NativeStore.Get<IList>(this.m_SurfaceSet.NativeSet)[this.m_IndexInSet];
			}
		}
		#endregion

		#region Public functions
		/// <summary>
		/// Get the kind of the surface's boundary: boundary curves (the outer ring, then the ring of each hole) when it has rings
		/// </summary>
		/// <returns>the boundary type of the surface</returns>
		public QuadriSurfaceBoundaryType GetSurfaceBoundaryType()
		{
			return this.NativeRings.Length > 0 ? QuadriSurfaceBoundaryType.BOUNDARYCURVE_T : QuadriSurfaceBoundaryType.UNKNOWN_T;
		}

		/// <summary>
		/// Get the outer ring of the surface's polygon
		/// </summary>
		/// <returns>the points of the outer ring, or null when the surface has no rings</returns>
		public LineString3D GetPolygonAsLineString3D()
		{
			double[][][] rings = this.NativeRings;
			if (rings.Length == 0)
				return null;
			return new LineString3D(rings[0].Select(p => new Point3D(p[0], p[1], p[2])));
		}

		/// <summary>
		/// Get the outer ring of the surface's polygon in the plane
		/// </summary>
		/// <returns>the points (x, y) of the outer ring, or null when the surface has no rings</returns>
		public LineString2D GetPolygonAsLineString2D()
		{
			double[][][] rings = this.NativeRings;
			if (rings.Length == 0)
				return null;
			return new LineString2D(rings[0].Select(p => new Point2D(p[0], p[1])));
		}
		#endregion

		#region Properties
		/// <summary>
		/// The boundary curves of the surface: its outer ring, then the ring of each hole
		/// </summary>
		public unsafe QuadriSpatialPrimitiveSet SpatialPrimitives
		{
			get
			{
				if (null == this.m_SpatialPrimitives)
				{
					nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
					this.m_SpatialPrimitives = new QuadriSpatialPrimitiveSet(this.Model, this.Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.SpatialPrimitiveSet>(objectPool, this.NativeRings));
				}
				return this.m_SpatialPrimitives;
			}
		}
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal QuadriSurface(QuadriModel quadriModel, QuadriProjectBase project, QuadriSurfaceSet surfaceSet, int indexInSet)
			: base(quadriModel, project)
		{
			this.m_SurfaceSet = surfaceSet;
			this.m_IndexInSet = indexInSet;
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
