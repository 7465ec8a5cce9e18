namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Required Parameters which recorded page view to the server.
    /// </summary>
    public interface IPageParams
    {
        string DocumentLocation { get; }
        string DocumentPath { get; }
        string DocumentHostName { get; }
        string DocumentTitle { get; }
        string EventAction { get; }
        string EventCategory { get; }
        string EventLabel { get; }
    }
}
