using System.Collections.Generic;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by (search) result types that can return a location as multiple lines.
	/// The location will represent the first line as it e.g. has the best match towards a searchstring
	/// and the other lines as less sharp matches.
	/// </summary>
	public interface ILocationMultiLine
    {
        /// <summary>
        /// The first entry is the best match and later ones match less well, so keep the order.
        /// </summary>
        IReadOnlyCollection<LineString2D> LineStringList { get; }
    }
}
