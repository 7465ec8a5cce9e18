namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A named set of data table columns.
    /// </summary>
    public class ColumnSet
    {
    }
}
