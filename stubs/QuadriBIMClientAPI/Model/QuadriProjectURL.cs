// Stand-in for the model server client library (QuadriBIMClientAPI): the address of a project on a server.
using System;

namespace QuadriBIMClientAPI.Model
{
    public class QuadriProjectURL
    {
        private readonly ServerProperties m_ServerProperties;
        private readonly Archive m_Archive;

        public QuadriProjectURL(ServerProperties serverProperties, Archive archive)
        {
            m_ServerProperties = serverProperties;
            m_Archive = archive;
        }

        /// <summary>The server's address with the model schema and the project.</summary>
        public override string ToString()
        {
            var builder = new UriBuilder(m_ServerProperties.Address)
            {
                Query = "schema=" + Uri.EscapeDataString(m_ServerProperties.ModelSchemaName ?? "") + "&model=" + m_Archive.GUID + "&project=" + m_ServerProperties.ProjectId
            };
            return builder.Uri.ToString();
        }
    }
}
