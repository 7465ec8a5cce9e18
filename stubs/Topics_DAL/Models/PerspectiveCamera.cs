// Stand-in for Topics_DAL.Models.PerspectiveCamera of the topics data access library.
namespace Topics_DAL.Models
{
    /// <summary>
    /// A 3D camera: where it stands, where it looks, which way is up, and its field of view (degrees).
    /// </summary>
    public class PerspectiveCamera
    {
        public Point CameraViewPoint { get; set; }

        public Direction CameraDirection { get; set; }

        public Direction CameraUpVector { get; set; }

        public double FieldOfView { get; set; }
    }
}
