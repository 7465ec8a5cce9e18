namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// A preset camera the service asks the viewer to take.
    /// </summary>
    public class CameraPreset
    {
    }
}
