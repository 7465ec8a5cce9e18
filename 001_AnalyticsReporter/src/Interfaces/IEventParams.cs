namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface used to report event from the plugins to the server
    /// </summary>
    public interface IEventParams
    {
        string EventAction { get; }
        string EventCategory { get; }
        string EventLabel { get; }
        string EventValue { get; }
        string CustomProperty { get; }
    }
}
