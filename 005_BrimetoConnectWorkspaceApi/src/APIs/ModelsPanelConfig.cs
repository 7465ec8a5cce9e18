namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Configuration of the models panel.
    /// </summary>
    public class ModelsPanelConfig
    {
    }
}
