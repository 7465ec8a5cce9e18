using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A server entity was added to or removed from the <see cref="ServerModelManager"/>.
    /// </summary>
    public class ServerEntityEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerEntityEventArgs(ServerEntity serverEntity)
        {
            ServerEntity = serverEntity;
        }

        /// <summary>
        /// The server entity.
        /// </summary>
        public ServerEntity ServerEntity { get; private set; }
    }
}
