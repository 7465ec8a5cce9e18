namespace AnalyticsReporter.Interfaces
{
    /// <summary>
    /// Interface to be implemented by any service provider that supports collection threshold to report usage at the end of the plugin lifecycle.
    /// </summary>
    public partial interface IServiceSetup
    {
        /// <summary>
        /// The count of how many reports will be collected before they get sent to the server, altough the plugin was expected to be alive for more events.
        /// 
        /// * Applies on heavy usage plugins that will consume more bandwidth than needed in order to send each report.
        /// </summary>
        int CollectThreshold { get; }
    }
}
