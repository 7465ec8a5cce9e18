using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// The status of a server model changed (<see cref="ServerModel.InfoChanged"/>).
    /// </summary>
    public class ServerInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerInfoEventArgs(ServerProjectInfoModel oldInfo, ServerProjectInfoModel newInfo)
        {
            OldInfo = oldInfo;
            NewInfo = newInfo;
        }

        /// <summary>
        /// The status before.
        /// </summary>
        public ServerProjectInfoModel OldInfo { get; private set; }

        /// <summary>
        /// The status now.
        /// </summary>
        public ServerProjectInfoModel NewInfo { get; private set; }
    }
}
