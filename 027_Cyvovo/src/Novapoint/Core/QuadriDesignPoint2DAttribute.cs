using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriDesignPoint2DAttribute object holds one DesignPoint2D value together with a QuadriSpatialAttributeType object that describes the attribute semantically.
	/// </summary>
	public partial class QuadriDesignPoint2DAttribute : QuadriBaseSpatialAttribute
	{
		public override unsafe void SetValue(object value)
		{
			// A design point cannot be assigned as one value; this always throws
			// InvalidOperationException.
			throw new InvalidOperationException();
		}

		#region Data members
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
		internal unsafe QuadriDesignPoint2DAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
