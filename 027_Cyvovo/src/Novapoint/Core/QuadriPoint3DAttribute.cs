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
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriPoint3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
