namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Options sent with a request to activate a viewer tool.
    /// </summary>
    public class ToolOptions
    {
    }
}
