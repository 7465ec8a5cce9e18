using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriCompositeAttribute object holds one Composite value together with a QuadriSpatialAttributeType object that describes the SpatialAttribute semantically.
	/// </summary>
	public partial class QuadriCompositeAttribute : QuadriBaseSpatialAttribute
	{
		#region Data members
		private QuadriCompositeSet m_Composites;

		#endregion  Data members

		public override unsafe void SetValue(object value)
		{
			// A composite cannot be assigned as one value; this always throws
			// InvalidOperationException.
			throw new InvalidOperationException();
		}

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
		internal unsafe QuadriCompositeAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
