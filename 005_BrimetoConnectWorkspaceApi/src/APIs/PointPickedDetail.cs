namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// The point picked in the viewer.
    /// </summary>
    public class PointPickedDetail
    {
        public Vector3 Position { get; set; }
    }
}
