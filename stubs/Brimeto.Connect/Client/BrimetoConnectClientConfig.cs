// Stand-in for the Brimeto Connect client library: where a client finds its Connect server.
using System;

namespace Brimeto.Connect.Client
{
    public class BrimetoConnectClientConfig
    {
        /// <summary>The Connect server's API address.</summary>
        public Uri ServiceURI { get; set; }
    }
}
