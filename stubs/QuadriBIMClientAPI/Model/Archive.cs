// Stand-in for the model server client library (QuadriBIMClientAPI): a model (archive) on the server, of one model schema.
namespace QuadriBIMClientAPI.Model
{
    public class Archive
    {
        public Archive(string guid, string name, CoordRefSystem crs)
        {
            GUID = guid;
            Name = name;
            CRS = crs;
        }

        public string GUID { get; private set; }

        public string Name { get; private set; }

        /// <summary>The coordinate system the model is kept in.</summary>
        public CoordRefSystem CRS { get; private set; }
    }
}
