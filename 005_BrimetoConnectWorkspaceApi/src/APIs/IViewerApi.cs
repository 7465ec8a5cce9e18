namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The viewer showing the models.
    /// </summary>
    public interface IViewerApi
    {
    }
}
