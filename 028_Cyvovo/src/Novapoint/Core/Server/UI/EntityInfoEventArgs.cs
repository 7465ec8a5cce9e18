using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The status of a server entity changed (<see cref="ServerEntity.InfoChanged"/>).
    /// </summary>
    public class EntityInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EntityInfoEventArgs(ServerModelInfo oldInfo, ServerModelInfo newInfo)
        {
            OldInfo = oldInfo;
            NewInfo = newInfo;
        }

        /// <summary>
        /// The status before.
        /// </summary>
        public ServerModelInfo OldInfo { get; private set; }

        /// <summary>
        /// The status now.
        /// </summary>
        public ServerModelInfo NewInfo { get; private set; }
    }
}
