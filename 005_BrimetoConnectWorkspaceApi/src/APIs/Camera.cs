namespace Brimeto.Connect.WorkspaceApi.APIs
{
    /// <summary>
    /// Camera of the viewer: position, angles and projection.
    /// </summary>
    public class Camera
    {
        public Vector3 Position { get; set; }

        public Quaternion Quaternion { get; set; }

        public double Yaw { get; set; }

        public double Pitch { get; set; }

        public double FieldOfView { get; set; }

        public double OrthoSize { get; set; }

        public ProjectionType ProjectionType { get; set; }
    }
}
