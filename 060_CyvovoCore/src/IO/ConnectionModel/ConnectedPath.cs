/*
 * Holds an IConnectedPath's id, version id and name. Its virtual properties let subclasses
 * override them.
 */
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedPath : IConnectedPath
    {
        public virtual string Id { get; set; }
        public virtual string VersionId { get; set; }
        public virtual string Name { get; set; }
    }

}
