// Stand-in for Topics_DAL.Models.OrthogonalCamera of the topics data access library.
namespace Topics_DAL.Models
{
    /// <summary>
    /// A plan camera: where it stands, where it looks, which way is up, and world units per view unit.
    /// </summary>
    public class OrthogonalCamera
    {
        public Point CameraViewPoint { get; set; }

        public Direction CameraDirection { get; set; }

        public Direction CameraUpVector { get; set; }

        public double ViewToWorldScale { get; set; }
    }
}
