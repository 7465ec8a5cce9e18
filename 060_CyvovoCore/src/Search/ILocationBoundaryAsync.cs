using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cyvovo.Core.Math;

namespace Cyvovo.Core.Search
{
	///<summary>
	/// Implemented by (search) result types that can retrieve its location boundary.
	/// The the boundary is one or more closed line strings which has no specific direction.
	/// The retrieval can be potentially slow and therefor this interface must be used instead of
	/// synchronous retrieval type interface.
	/// </summary>
	public interface ILocationBoundaryAsync
    {
        /// <summary>
        /// Pass a token to abort slow retrieval. Each polygon is one closed boundary with no set
        /// direction.
        /// </summary>
        Task<List<Polygon2D>> GetBoundaryAsync(CancellationToken cancellationToken);
    }
}
