namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// An icon shown at a point in the viewer.
    /// </summary>
    public class PointIcon
    {
        public int Id { get; set; }

        public Vector3 Position { get; set; }

        public int Size { get; set; }

        public string IconPath { get; set; }
    }
}
