// Stand-in for the model server client library (QuadriBIMClientAPI): a model (archive) on the server, of one model schema.
namespace QuadriBIMClientAPI.Model
{
    public class Archive
    {
        public Archive(string guid, string name)
        {
            GUID = guid;
            Name = name;
        }

        public string GUID { get; private set; }

        public string Name { get; private set; }
    }
}
