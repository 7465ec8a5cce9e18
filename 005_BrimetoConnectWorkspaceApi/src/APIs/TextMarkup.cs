namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A text markup.
    /// </summary>
    public class TextMarkup
    {
    }
}
