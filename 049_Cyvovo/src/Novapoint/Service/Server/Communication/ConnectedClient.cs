using System;
using System.Net.Sockets;

namespace Cyvovo.Novapoint.Service.Server.Communication
{
    /// <summary>
    /// A client process connected to the Novapoint server, as it introduced itself when it connected.
    /// </summary>
    [Serializable]
    public class ConnectedClient
    {
        public enum ClientConnectionStatus
        {
            Connected,
            Disconnected
        }

        [NonSerialized]
        private TcpClient m_tcpClient;

        public ConnectedClient(int pid, string processName)
        {
            Pid = pid;
            ProcessName = processName;
        }

        /// <summary>
        /// The number the server gave the connection, unique while the server runs.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The process id of the client; task locks are held under it.
        /// </summary>
        public int Pid { get; private set; }

        public string ProcessName { get; private set; }

        internal TcpClient TcpClient
        {
            get { return m_tcpClient; }
            set { m_tcpClient = value; }
        }
    }
}
