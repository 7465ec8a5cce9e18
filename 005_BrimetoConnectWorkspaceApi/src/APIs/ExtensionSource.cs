namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Where an extension is loaded from.
    /// </summary>
    public class ExtensionSource
    {
    }
}
