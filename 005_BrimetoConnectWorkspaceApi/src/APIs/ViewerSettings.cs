namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Settings of the viewer.
    /// </summary>
    public class ViewerSettings
    {
    }
}
