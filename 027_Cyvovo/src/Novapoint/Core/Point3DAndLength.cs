using Cyvovo.Core.Math;

namespace	Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A 3D point on a design curve together with its 3D and 2D length along the curve.
	/// </summary>
	public class Point3DAndLength
	{
		/// <summary>
		/// Point3DAndLength has public fields with no validation; the two lengths are distances
		/// measured along the curve.
		/// </summary>
		public Point3D	point;
		public double	length3d;
		public double	length2d;
	}
}
