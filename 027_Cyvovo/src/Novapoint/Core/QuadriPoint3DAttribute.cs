using System.Linq;
using nvdb;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriPoint3DAttribute object holds one Point3D value together with a QuadriSpatialAttributeType object that describes the attribute semantically.
	/// </summary>
	public partial class QuadriPoint3DAttribute : QuadriBaseSpatialAttribute
	{
		#region Data members
		/// <summary>
		/// Point set behind this attribute, as m_Points is in QuadriPoint2DAttribute.
		/// </summary>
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
		internal unsafe QuadriPoint3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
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
