// Stand-in for the Brimeto Connect client library: where the Connect regions (server locations) are listed.
using System;

namespace Brimeto.Connect.Client.Common
{
    public static class RegionsConfig
    {
        /// <summary>The regions address, shared by every client of the process.</summary>
        public static Uri RegionsUri { get; set; }
    }
}
