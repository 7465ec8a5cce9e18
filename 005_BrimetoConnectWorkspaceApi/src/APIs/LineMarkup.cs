namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A line markup.
    /// </summary>
    public class LineMarkup
    {
    }
}
