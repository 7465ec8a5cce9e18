#nullable disable annotations

using Cyvovo.Core.IO;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The connection to a Quadri model kept in files on this machine: its connection string is the model file.
    /// </summary>
    public class QuadriFileConnection : IConnection
    {
        public string ConnectionString { get; set; }

        public ConnectionTypes ConnectionType
        {
            get
            {
                return ConnectionTypes.File;
            }
        }

        public ConnectionArgs Args { get; set; }
    }
}
