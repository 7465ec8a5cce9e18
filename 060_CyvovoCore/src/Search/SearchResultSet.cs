using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// What one search of a search provider gave: the items found, whether the search succeeded,
	/// and a message telling why it failed.
	/// </summary>
	public class SearchResultSet
	{
		/// <param name="searchProvider">The provider that searched.</param>
		/// <param name="items">The items found.</param>
		/// <param name="status">Whether the search succeeded.</param>
		/// <param name="message">Why the search failed; null when it succeeded.</param>
		public SearchResultSet(ISearchProvider searchProvider, IEnumerable<ISearchResultItem> items, SearchStatus status, string message)
		{
			SearchProvider = searchProvider;
			Items = (items ?? Enumerable.Empty<ISearchResultItem>()).ToList().AsReadOnly();
			Status = status;
			Message = message;
		}

		/// <summary>
		/// A failed search that found nothing; the status the provider got tells why.
		/// </summary>
		public static SearchResultSet CreateFailureResult(ISearchProvider searchProvider, object status)
		{
			return new SearchResultSet(searchProvider, null, SearchStatus.Failure, status?.ToString());
		}

		/// <summary>
		/// The provider that searched.
		/// </summary>
		public ISearchProvider SearchProvider { get; }

		/// <summary>
		/// The items found, in the order the provider gave them.
		/// </summary>
		public IList<ISearchResultItem> Items { get; }

		public SearchStatus Status { get; }

		/// <summary>
		/// Why the search failed; null when it succeeded.
		/// </summary>
		public string Message { get; }
	}
}
