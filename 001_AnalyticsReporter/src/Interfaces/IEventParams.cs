namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface used to report event from the plugins to the server
    /// </summary>
    public partial interface IEventParams
    {
        string CustomProperty { get; }
    }
}
