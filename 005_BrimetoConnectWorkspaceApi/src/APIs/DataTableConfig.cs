namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Configuration of the data table.
    /// </summary>
    public class DataTableConfig
    {
    }
}
