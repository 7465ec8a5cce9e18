// Stand-in for the model server client library (QuadriBIMClientAPI): a point in the plane.
namespace QuadriBIMClientAPI.Model
{
    public class GeoPoint
    {
        public GeoPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
