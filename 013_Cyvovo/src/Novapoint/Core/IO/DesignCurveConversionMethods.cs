namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Method for converting design curves
	/// </summary>
	public enum DesignCurveConversionMethods
	{
		/// <summary>
		/// Undefined, no method
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// Automatic
		/// </summary>
		Automatic = 1,
		/// <summary>
		/// Distance
		/// </summary>
		Distance = 2,
		/// <summary>
		/// From the feature's own geometry, with points at the chord heights
		/// </summary>
		FromFeature = 3,
		NotSelected = Undefined,
		FromTriangleVertices = Automatic,
		DistanceSpecified = Distance,
		PointsWithChordHeight = FromFeature
	}
}
