namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A route the host can go to.
    /// </summary>
    public interface IRouteKey
    {
    }
}
