namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Settings of the signed-in user.
    /// </summary>
    public class UserSettings
    {
        public string Language { get; set; }
    }
}
