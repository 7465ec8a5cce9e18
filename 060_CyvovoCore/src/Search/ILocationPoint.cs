using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by (search) result types that can provide its location as a point.
	/// </summary>
	public interface ILocationPoint
    {
        Point2D Point { get; }
        /// <summary>
        /// Radius to zoom to around Point when this result is shown.
        /// </summary>
        double ZoomRadius { get; }
    }
}
