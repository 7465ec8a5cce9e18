namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Book Keeping.
    /// </summary>
    public enum HitType
    {
        PageView,
        Event
    }
}
