using System;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using log4net;

namespace Cyvovo.Novapoint.Search
{
  using Core = Cyvovo.Core;

  /// <summary>
  /// Base class of search providers using a RESTful API.
  /// </summary>
  public abstract class RestSearchProviderBase : Core.Search.ISearchProvider
  {
    /// <inheritdoc />
    public abstract string Name { get; }

    /// <inheritdoc />
    public abstract string Description { get; }

    /// <summary>
    /// Returns the base (uri) of request queries.
    /// </summary>
    /// <returns>The base uri of request queries.</returns>
    protected abstract Uri GetBaseAddress();

    /// <inheritdoc />
    protected abstract Task<Core.Search.SearchResultSet> ReadResponseContentAsync(
        System.Net.Http.HttpContent content,
        SearchRequestParameters searchRequestParameters,
        CancellationToken cancellationToken);

    /// <summary>
    /// Gets the <see cref="System.Text.RegularExpressions.Regex"/> pattern (string) that can be used to validate if
    /// a search string should be passed to this search provider or not. Examples of pattern strings can being <i>^Novapoint</i>
    /// or <i>*.nvp$</i> for providers using vendor specific scopes (aka name spaces) or providers searching for file names
    /// with a certain extension, respectively.
    /// </summary>
    /// <value><inheritdoc /></value>
    public virtual string SearchStringPatternRegEx => null;

    /// <inheritdoc />
    public Core.Search.SearchResultSet PerformSearch(string searchString)
    {
      return PerformSearchAsync(searchString, CancellationToken.None).GetAwaiter().GetResult();
    }

    /// <inheritdoc />
    public async Task<Core.Search.SearchResultSet> PerformSearchAsync(string searchString, CancellationToken cancellationToken)
    {
      // Checked before the client is built so a null string fails without any network work.
      if (searchString == null)
        throw new ArgumentNullException(nameof(searchString));

      // A new client is created and disposed on each search, so headers from
      // InitializeRequestHeaders apply to this request only.
      using (var client = new System.Net.Http.HttpClient())
      {
        client.BaseAddress = GetBaseAddress();
        InitializeRequestHeaders(client.DefaultRequestHeaders);

        // Use an intermediate class to improve testability
        var searchRequestParameters = CreateSearchRequestParameters(searchString);

        // An override may return null to reject a search string; this yields an error result
        // instead of a request.
        if (searchRequestParameters == null)
        {
          m_Log.Warn(
            "REST request skipped due to missing SearchRequestParameters " +
            $"[searchString:'{searchString}', SearchProvider:{Name}, {Description} ({GetType()})]");
          return new Core.Search.SearchResultSet(this,
            Enumerable.Empty<Core.Search.ISearchResultItem>(),
            Core.Search.SearchStatus.Error,
            "Invalid search string");
        }

        // Defer creation of URL request query to allow different providers to use customized 'SearchRequestParameters'
        var uri = GetRequestUri(searchString, searchRequestParameters);
        // A null URI rejects the string; the default empty string is not null and so requests the
        // base address itself.
        if (uri == null)
        {
          m_Log.Warn(            
            "REST request skipped due to missing RequestUri " +
            $"[searchString:'{searchString}', SearchProvider:{Name}, {Description} ({GetType()})]"  );
          return new Core.Search.SearchResultSet(this,
            Enumerable.Empty<Core.Search.ISearchResultItem>(),
            Core.Search.SearchStatus.Error,
            "Invalid search string");
        }

        // Delegate to derived class to perform the search business (search logic)
        try
        {
          m_Log.Info($"PerformSearchAsync [searchString:'{searchString}', " +
            $"uri:{client.BaseAddress}{uri}, " +
            $"provider:{Name} ({GetType().Name})]");
          // Cancellation raises an exception that is not caught below, so it reaches the caller.
          System.Net.Http.HttpResponseMessage response = await client.GetAsync(uri, cancellationToken);
          if (response.IsSuccessStatusCode)
          {
            // Read and process response from search business
            var searchResultSet = await ReadResponseContentAsync(response.Content, searchRequestParameters, cancellationToken);
            return searchResultSet;
          }
          else
          {
            // The failure body is read before logging so its content appears in the warning and
            // the result status.
            var status = await ReadResponseContentFromFailedRequestAsync(response.Content, searchRequestParameters, cancellationToken);

            m_Log.Warn(
              $"PerformSearchAsync: Response non success [searchString:'{searchString}', " +
              $"uri:{client.BaseAddress}{uri}, " +
              $"status code:{(int)response.StatusCode} {response.StatusCode}, " +
              $"reason: {response.ReasonPhrase}, " +
              $"status:{status}]");
            return Core.Search.SearchResultSet.CreateFailureResult(this, status);
          }
        }
        catch (System.Net.Http.HttpRequestException ex)
        {
          // Failed to send request
          m_Log.Error($"PerformSearchAsync: Http request failed. " +
            $"[searchString:'{searchString}', " +
            $"uri:{client.BaseAddress}{uri}]", ex); // Include stack trace
          return new Core.Search.SearchResultSet(
            this,
            Enumerable.Empty<Core.Search.ISearchResultItem>(),
            Core.Search.SearchStatus.Error,
            ex.Message);
        }
      }
    }

    /// <summary>
    /// Initializes the headers for the HttpClient used for performing the search request.
    /// </summary>
    protected virtual void InitializeRequestHeaders(System.Net.Http.Headers.HttpRequestHeaders requestHeaders)
    {
      // Derived providers that override this must call the base to keep the client header and the
      // JSON Accept header.
      requestHeaders.Add("X-Client", "Novapoint");
      requestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
    }

    /// <summary>
    /// Creates an instance of <see cref="SearchRequestParameters"/> from the specified <paramref name="searchString"/>
    /// to allow for testing.
    /// </summary>
    /// <param name="searchString">The string to search. Can be a Clip name, a file name or a search string containing wildcards.</param>
    /// <returns>An instance of <see cref="SearchRequestParameters"/> to be passed to <see cref="GetRequestUri"/>.</returns>
    /// <exception cref="ArgumentNullException"> <paramref name="searchString"/> is <c>null</c>.</exception>
    protected virtual SearchRequestParameters CreateSearchRequestParameters(string searchString)
    {
      return new SearchRequestParameters(searchString);
    }

    /// <summary>
    /// Creates the RequestUri from the specified <paramref name="searchString"/> and the get request parameters.
    /// </summary>
    /// <param name="searchString">The string to search. Can be a Clip name, a file name or a search string containing wildcards.</param>
    /// <param name="searchRequestParameters"></param>
    /// <returns>The request URI associated with the query string (and optional http get parameters) or <c>null</c> if the query string is not supported.</returns>
    protected virtual string GetRequestUri(string searchString, SearchRequestParameters searchRequestParameters)
    {
      // An empty relative URI makes the request go to the base address unchanged.
      return string.Empty;
    }

    /// <summary>
    /// Reads <see cref="System.Net.Http.HttpContent"/> returned from a non-success request (HttpResponseMessage.IsSuccessStatusCode == false).
    /// </summary>
    /// <returns>A status object that can be shown i the failure case.</returns>
    /// <param name="content">The HttpContent retrieved from the response.</param>
    /// <param name="searchRequestParameters">Search request parameters.</param>
    /// <param name="cancellationToken">Token used for cancelling an operation.</param>
    /// <remarks>
    /// By default this method returns the content of the response as a string.
    ///</remarks>
    protected virtual async Task<object> ReadResponseContentFromFailedRequestAsync(
        System.Net.Http.HttpContent content, 
        SearchRequestParameters searchRequestParameters,
        System.Threading.CancellationToken cancellationToken)
    {
      // The cancellation token is not passed to this read.
      string message = await content.ReadAsStringAsync();
      return message;
    }
    /// <summary>
    /// Declared with the declaring type so the logger name matches this class.
    /// </summary>
    private static readonly ILog m_Log =
              LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
  }

  public class SearchRequestParameters
  {
    /// <summary>
    /// Null throws here too, so a derived CreateSearchRequestParameters that passes null fails with
    /// this exception.
    /// </summary>
    public SearchRequestParameters(string searchString)
    {
      if (searchString == null) throw new ArgumentNullException(nameof(searchString));

      SearchString = searchString;
    }

    public string SearchString { get; }
  }
}
