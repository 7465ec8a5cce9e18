namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// What the property panel shows.
    /// </summary>
    public class PropertyPanelData
    {
    }
}
