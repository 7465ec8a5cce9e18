/*
 * Holds an IConnectedRoot's id, name and location. All three go through the only constructor, so
 * an instance cannot be created without them.
 */
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedRoot : IConnectedRoot
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }

        public ConnectedRoot(string id, string name, string location)
        {
            Id = id;
            Name = name;
            Location = location;
        }
    }
}
