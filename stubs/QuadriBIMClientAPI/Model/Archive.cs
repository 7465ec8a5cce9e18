// Stand-in for the model server client library (QuadriBIMClientAPI): a project on the server.
using System;

namespace QuadriBIMClientAPI.Model
{
    public class Archive
    {
        public Archive(Guid guid, string name)
        {
            GUID = guid;
            Name = name;
        }

        public Guid GUID { get; private set; }

        public string Name { get; private set; }
    }
}
