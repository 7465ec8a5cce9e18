// Stand-in for the model server client library (QuadriBIMClientAPI): the address and account of a server,
// as a model's servers XML file holds them.
using System;

namespace QuadriBIMClientAPI.Model
{
    /// <summary>Where a model server is and who logs on to it.</summary>
    public class ServerProperties
    {
        public ServerProperties()
        {
            ServerName = string.Empty;
            Port = string.Empty;
            QMMName = string.Empty;
            UserName = string.Empty;
        }

        public string ServerName { get; set; }

        public string Port { get; set; }

        /// <summary>The web application of the server (the path under the address).</summary>
        public string QMMName { get; set; }

        public string UserName { get; set; }

        public bool UseSSL { get; set; }

        public bool UseSSOLogin { get; set; }

        public ProxyState ProxySetting { get; set; }

        public string ProxyName { get; set; }

        public string ProxyPort { get; set; }

        /// <summary>The model (archive) on the server, by its GUID.</summary>
        public string ModelGuid { get; set; }

        /// <summary>The model schema on the server the model belongs to.</summary>
        public string ModelSchemaName { get; set; }

        /// <summary>The project on the server the workset belongs to.</summary>
        public int ProjectId { get; set; }

        /// <summary>The workset: this copy of the project on this machine; 0 while it holds no reservation.</summary>
        public int WorksetId { get; set; }

        /// <summary>The server's address: scheme, name, port and web application.</summary>
        public Uri Address
        {
            get
            {
                var builder = new UriBuilder(UseSSL ? "https" : "http", ServerName);
                int port;
                if (int.TryParse(Port, out port))
                {
                    builder.Port = port;
                }
                builder.Path = string.IsNullOrEmpty(QMMName) ? "/" : "/" + QMMName.Trim('/') + "/";
                return builder.Uri;
            }
        }
    }
}
