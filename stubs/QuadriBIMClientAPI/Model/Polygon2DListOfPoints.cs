// Stand-in for the model server client library (QuadriBIMClientAPI): a polygon given by its corners.
using System.Collections.Generic;

namespace QuadriBIMClientAPI.Model
{
    public class Polygon2DListOfPoints : Polygon2D
    {
        public Polygon2DListOfPoints()
        {
            PointList = new List<GeoPoint>();
        }

        public List<GeoPoint> PointList { get; private set; }
    }
}
