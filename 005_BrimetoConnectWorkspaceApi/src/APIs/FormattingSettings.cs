namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// How the project formats units and numbers.
    /// </summary>
    public class FormattingSettings
    {
    }
}
