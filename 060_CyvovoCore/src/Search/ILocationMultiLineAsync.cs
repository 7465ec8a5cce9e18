using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
    ///<summary>
	/// Implemented by (search) result types that can retrieve multiple lines as its location in an asynchronous way.
	/// The first line will represent the location as it e.g. has the best match for a doing as searchstring.
	/// The other lines are less sharp matches of the searchstring onto the map.
    /// The retrieval can be potentially slow and therefor this interface must be used instead of
	/// synchronous retrieval type interface.
    /// </summary>
	public interface ILocationMultiLineAsync
    {
        /// <summary>
        /// Async form of ILocationMultiLine, with the same order: best match first. Honour the
        /// token, since retrieval may be slow.
        /// </summary>
        Task<IReadOnlyCollection<LineString2D>> GetLineStringsAsync(CancellationToken cancellationToken);
    }
}
