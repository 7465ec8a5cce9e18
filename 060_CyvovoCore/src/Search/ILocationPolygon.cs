using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by (search) result types that can provide its boundary as a polygon.
	/// </summary>
	public interface ILocationPolygon
    {
        /// <summary>
        /// The result's boundary as one 2D polygon.
        /// </summary>
        Polygon2D Polygon { get; }
    }
}
