// Stand-in for the Brimeto Connect client library: a saved view's camera, given as the point it looks at,
// the distance back to the eye, pitch from +Z and yaw about Z (radians) and the view angle.
namespace Brimeto.Connect.Client.Models
{
    public class Camera
    {
        public double TargetX { get; set; }
        public double TargetY { get; set; }
        public double TargetZ { get; set; }
        public double Distance { get; set; }
        public double Pitch { get; set; }
        public double Yaw { get; set; }
        public double ViewAngle { get; set; }
    }
}
