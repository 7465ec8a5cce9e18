using System;
using System.Linq;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriPoint2DAttribute object holds one Point2D value together with a QuadriSpatialAttributeType object that describes the attribute semantically.
	/// </summary>
	public partial class QuadriPoint2DAttribute : QuadriBaseSpatialAttribute
	{
		public override unsafe void SetValue(object value)
		{
			// Points cannot be replaced as one value; this always throws
			// InvalidOperationException.
			throw new InvalidOperationException();
		}

		#region Data members
		private QuadriPointSet m_Points;

		#endregion  Data members

		#region Private functions
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		#endregion

		#region Properties
		/// <summary>
		/// The points of the attribute: the points of all its parts, in order.
		/// </summary>
		public unsafe QuadriPointSet Points
		{
			get
			{
				EnsureNotDisposed();
				if (null == m_Points)
				{
					nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
					m_Points = new QuadriPointSet(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.PointSet>(objectPool, NativeGeometry.SelectMany(part => part).ToArray()));
				}
				return m_Points;
			}
		}
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriPoint2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && null != m_Points)
			{
				m_Points.Dispose();
				m_Points = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
