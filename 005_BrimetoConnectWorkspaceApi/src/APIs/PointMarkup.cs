namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A single point markup.
    /// </summary>
    public class PointMarkup
    {
    }
}
