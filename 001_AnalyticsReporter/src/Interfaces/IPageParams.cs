namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Required Parameters which recorded page view to the server.
    /// </summary>
    public partial interface IPageParams
    {
        string EventLabel { get; }
    }
}
