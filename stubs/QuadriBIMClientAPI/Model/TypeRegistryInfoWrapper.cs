// Stand-in for the model server client library (QuadriBIMClientAPI): the feature catalogue (type registry) a model schema uses.
using System;

namespace QuadriBIMClientAPI.Model
{
    public class TypeRegistryInfoWrapper
    {
        public TypeRegistryInfoWrapper(int id, string name, string standard, string version, DateTime date)
        {
            Id = id;
            Name = name;
            Standard = standard;
            Version = version;
            Date = date;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Standard { get; private set; }

        public string Version { get; private set; }

        public DateTime Date { get; private set; }
    }
}
