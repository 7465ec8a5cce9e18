using System;

namespace Brimeto.Connect.WorkspaceApi.Models
{
    /// <summary>
    /// A connect request that arrived before the API was set; it is answered once the API is exposed.
    /// </summary>
    public class PendingConnectRequest
    {
        public WorkspaceApiRequestMessage Message { get; set; }

        /// <summary>
        /// The window the request came from.
        /// </summary>
        public Guid WindowId { get; set; }
    }
}
