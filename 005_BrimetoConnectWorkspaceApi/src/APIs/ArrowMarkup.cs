namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// An arrow markup.
    /// </summary>
    public class ArrowMarkup
    {
    }
}
