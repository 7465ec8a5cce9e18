namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A column of the data table.
    /// </summary>
    public class Column
    {
    }
}
