using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by (search) result types that can return a location as line.
	/// </summary>
	public interface ILocationLine
    {
        /// <summary>
        /// The result's location as one 2D line string.
        /// </summary>
        LineString2D LineString { get; }
    }
}
