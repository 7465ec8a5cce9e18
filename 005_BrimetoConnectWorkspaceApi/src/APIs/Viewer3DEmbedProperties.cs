namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Parameters for opening the 3D viewer at a route.
    /// </summary>
    public class Viewer3DEmbedProperties
    {
    }
}
