namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A model loaded in the viewer.
    /// </summary>
    public class ModelSpec
    {
    }
}
