using System;

namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Tells which search result the user chose, and the provider that found it.
	/// </summary>
	public class SearchResultEventArgs : EventArgs
	{
		public SearchResultEventArgs(ISearchResultItem searchResultItem, ISearchProvider searchProvider)
		{
			SearchResultItem = searchResultItem;
			SearchProvider = searchProvider;
		}

		public ISearchResultItem SearchResultItem { get; }

		public ISearchProvider SearchProvider { get; }
	}
}
