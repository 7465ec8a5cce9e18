/*
 * Wraps one 3D curve spatial attribute read from a native spatial attribute set. The constructor
 * passes the native set and its currency callback to the spatial base class, GetValue hands out
 * the Curves set as an object, and SetValue rejects every write.
 */
using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriCurve3DAttribute object holds one Curve3D value together with a QuadriSpatialAttributeType object that describes the attribute semantically.
	/// </summary>
	public partial class QuadriCurve3DAttribute : QuadriBaseSpatialAttribute
	{
		public override unsafe object GetValue()
		{
			return Curves;
		}
		public override unsafe void SetValue(object value)
		{
			// Any input, null included, throws, so callers of the generic SetValue cannot replace
			// the curves this way.
			throw new InvalidOperationException();
		}

		#region Data members
		private QuadriCurveSet m_Curves;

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
		internal unsafe QuadriCurve3DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
