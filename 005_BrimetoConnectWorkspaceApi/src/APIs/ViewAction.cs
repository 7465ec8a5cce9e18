namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// An action the user invoked on a view.
    /// </summary>
    public class ViewAction
    {
    }
}
