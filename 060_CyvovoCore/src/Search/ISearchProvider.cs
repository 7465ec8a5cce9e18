using System.Threading;
using System.Threading.Tasks;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Definition and/or implementation of a search provider.
	/// </summary>
	public interface ISearchProvider
	{
		/// <summary>
		/// Gets the name of the search provider.
		/// </summary>
		string Name { get; }
		
		/// <summary>
		/// Gets the description of the search provider.
		/// </summary>
		string Description { get; }
		
		/// <summary>
		/// Gets the regex pattern of the search provider.
		/// </summary>
		string SearchStringPatternRegEx { get; }
		
		/// <summary>
		/// Returns a search result set executed asynchronously based on a specified search string.
		/// </summary>
		/// <param name="searchString">The search string.</param>
		/// <param name="cancellationToken">A token to cancel the execution.</param>
		/// <returns>The result of the search.</returns>
		Task<SearchResultSet> PerformSearchAsync(string searchString, CancellationToken cancellationToken);

		/// <summary>
		/// Returns the search results based on a specified search string.
		/// </summary>
		/// <param name="searchString">The search srting.</param>
		/// <returns>The result of the search.</returns>
		SearchResultSet PerformSearch (string searchString);
	}
}
