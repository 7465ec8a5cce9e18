using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Local projects (new or file export projects, not yet on the server) were added to or removed from a server
    /// model.
    /// </summary>
    public class LocalProjectEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LocalProjectEventArgs(IEnumerable<ServerProjectTaskType> items)
        {
            Items = new List<ServerProjectTaskType>(items);
        }

        /// <summary>
        /// The projects added or removed.
        /// </summary>
        public IList<ServerProjectTaskType> Items { get; private set; }
    }
}
