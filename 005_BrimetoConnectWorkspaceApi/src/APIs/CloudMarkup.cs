namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A cloud markup.
    /// </summary>
    public class CloudMarkup
    {
    }
}
