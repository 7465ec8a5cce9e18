// Stand-in for the model server client library (QuadriBIMClientAPI): a coordinate reference system of the server.
namespace QuadriBIMClientAPI.Model
{
    public class CoordRefSystem
    {
        public CoordRefSystem(int coordSys)
        {
            CoordSys = coordSys;
        }

        /// <summary>The system's EPSG code.</summary>
        public int CoordSys { get; private set; }
    }
}
