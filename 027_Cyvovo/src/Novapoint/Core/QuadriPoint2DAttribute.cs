using System;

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
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriPoint2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
