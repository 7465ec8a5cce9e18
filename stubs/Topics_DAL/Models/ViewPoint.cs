// Stand-in for Topics_DAL.Models.ViewPoint of the topics data access library: a topic's saved view.
namespace Topics_DAL.Models
{
    /// <summary>
    /// A topic's view: an orthogonal (plan) or a perspective (3D) camera.
    /// </summary>
    public class ViewPoint
    {
        public string Id { get; set; }

        public OrthogonalCamera OrthogonalCamera { get; set; }

        public PerspectiveCamera PerspectiveCamera { get; set; }
    }
}
