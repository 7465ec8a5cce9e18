using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// A server model was added to or removed from the <see cref="ServerModelManager"/>.
    /// </summary>
    public class ServerModelEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerModelEventArgs(ServerModel serverModel)
        {
            ServerModel = serverModel;
        }

        /// <summary>
        /// The server model.
        /// </summary>
        public ServerModel ServerModel { get; private set; }
    }
}
