#nullable disable annotations

using System;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// A model server a model comes from, as its servers XML describes it.
    /// </summary>
    public class ServerItem
    {
        public ServerItem(ServerItemProperties properties)
        {
            if (null == properties)
            {
                throw new ArgumentNullException("properties");
            }
            m_Properties = properties;
        }

        /// <summary>
        /// The server's properties (name, address, project, workset, ...).
        /// </summary>
        public ServerItemProperties Properties
        {
            get
            {
                return m_Properties;
            }
        }

        /// <summary>
        /// The name the server is known by (its servers XML is named after it).
        /// </summary>
        public string Alias
        {
            get
            {
                return m_Properties.Alias;
            }
        }

        private readonly ServerItemProperties m_Properties;
    }
}
