namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A measurement markup.
    /// </summary>
    public class MeasurementMarkup
    {
    }
}
