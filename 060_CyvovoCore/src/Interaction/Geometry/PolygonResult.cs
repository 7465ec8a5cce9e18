using Cyvovo.Core.Math;

namespace Cyvovo.Core.Interaction.Geometry
{
	/// <summary>
	/// The polygon a polygon interaction gives back: the corners the user picked, in order.
	/// </summary>
	public class PolygonResult : InteractionResult
	{
		public PolygonResult(Polygon3D polygon)
		{
			Polygon = polygon;
		}

		/// <summary>
		/// The picked corners.
		/// </summary>
		public Polygon3D Polygon { get; }
	}
}
