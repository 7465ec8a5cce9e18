namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// What a new view is created from.
    /// </summary>
    public class ViewInfo
    {
    }
}
