// Stand-in for the model server client library (QuadriBIMClientAPI): a polygon in the plane (an area of interest).
namespace QuadriBIMClientAPI.Model
{
    public abstract class Polygon2D
    {
    }
}
