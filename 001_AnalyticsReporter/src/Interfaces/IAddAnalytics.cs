namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface used to assign a specific Analytics Service for display.
    /// 
    /// This could be easily integrated into the editor plugin that has a variable that holds the analytics object.
    /// </summary>
    public interface IAddAnalytics
    {
        void AddAnalyticsService(IAnalyticsService service);
    }
}
