namespace Cyvovo.Core.Search
{
	/// <summary>
	/// Implemented by types intended for search result lists.
	/// Mostly used for presentation in user interfaces, such as drop-down entries or similars.
	/// </summary>
	public interface ISearchResultItem : IListItem
    {
        /// <summary>
        /// The affiliation to the searchprovider (aka service) this result was retrieved from.
        /// Examples are Google, OpenStreetMap, Here, Bing, 
        /// </summary>
        string Affiliation { get;  }
        
        /// <summary>
        /// The intention of the search.
        /// </summary>
        SearchResultCategory Category { get;  }
    }
}
