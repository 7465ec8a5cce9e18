using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by (search) result types that can provide its bounding box.
	/// The the bounding box is in 2D coordinates and resembles the largest extent of an items location on a map.
	/// </summary>
	public interface ILocationBoundingBox
    {
        /// <summary>
        /// The widest 2D extent the item covers on the map.
        /// </summary>
        BoundingBox2D BoundingBox { get; }
    }
}
