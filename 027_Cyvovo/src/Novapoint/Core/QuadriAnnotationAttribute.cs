using System;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriAnnotationAttribute object holds one annotation (text placed with the geometry) together with a
	/// QuadriSpatialAttributeType object that describes the SpatialAttribute semantically.
	/// </summary>
	public class QuadriAnnotationAttribute : QuadriBaseSpatialAttribute
	{
		public override void SetValue(object value)
		{
			// An annotation cannot be assigned as one value; this always throws
			// InvalidOperationException.
			throw new InvalidOperationException();
		}

		internal unsafe QuadriAnnotationAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, EnsureAttributeCurrent ensureAttributeCurrent)
			: base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
		{
		}
	}
}
