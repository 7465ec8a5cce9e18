namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A saved view of the viewer.
    /// </summary>
    public class ViewSpec
    {
    }
}
