using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Xml;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Server.Communication;

namespace Cyvovo.Novapoint.Service.Server
{
    /// <summary>
    /// The TCP server that client programs (the AutoCAD connection and other tools) reach Novapoint
    /// through, on this machine only. A client first sends its <see cref="ConnectedClient"/>, then
    /// commands; each command goes to the strategy the server configuration (Server.xml) registers
    /// for its id, and is sent back with its result filled.
    /// </summary>
    /// <remarks>
    /// Server.xml: &lt;Server&gt;&lt;Strategy command="name in CommandIds" type="strategy type name" /&gt;...&lt;/Server&gt;.
    /// A command without a strategy is answered with ErrorCodes.CommandNotImplemented.
    /// </remarks>
    public class NovapointServer : IDisposable
    {
        /// <summary>
        /// Tells that a client connected or left.
        /// </summary>
        public class ClientConnectionEventArgs : EventArgs
        {
            public ClientConnectionEventArgs(ConnectedClient client, ConnectedClient.ClientConnectionStatus status)
            {
                Client = client;
                Status = status;
            }

            public ConnectedClient Client { get; private set; }

            public ConnectedClient.ClientConnectionStatus Status { get; private set; }
        }

        /// <summary>
        /// The first port tried: the start of the dynamic port range.
        /// </summary>
        private const int FirstDynamicPort = 49152;

        private static readonly ILog m_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Dictionary<int, Type> m_strategies = new Dictionary<int, Type>();
        private readonly List<ConnectedClient> m_clients = new List<ConnectedClient>();
        private readonly object m_executeLock = new object();
        private TcpListener m_listener;
        private SynchronizationContext m_context;
        private int m_nextClientId;

        public event EventHandler ClientConnectionChanged;

        public event EventHandler ServerStatusChanged;

        /// <summary>
        /// The port the server listens on; 0 while it is not started.
        /// </summary>
        public int Port { get; private set; }

        public bool ServerStarted
        {
            get { return m_listener != null; }
        }

        public int NumberOfConnectedClients
        {
            get
            {
                lock (m_clients)
                {
                    return m_clients.Count;
                }
            }
        }

        /// <summary>
        /// The ports from the start of the dynamic range up that nothing on this machine listens on.
        /// </summary>
        public static IEnumerable<int> FindAvailablePorts()
        {
            var used = new HashSet<int>(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(endPoint => endPoint.Port));
            return Enumerable.Range(FirstDynamicPort, IPEndPoint.MaxPort - FirstDynamicPort + 1).Where(port => !used.Contains(port));
        }

        /// <summary>
        /// Reads the strategies from the server configuration, then listens on the port.
        /// </summary>
        /// <returns>true when the server listens.</returns>
        public bool Start(string configFile, int port)
        {
            LoadStrategies(configFile);
            return Start(port);
        }

        /// <summary>
        /// Listens on the port with the strategies read so far. Commands run on the thread that
        /// starts the server (the main window's) when it has a synchronization context.
        /// </summary>
        /// <returns>true when the server listens, false when the port is taken.</returns>
        public bool Start(int port)
        {
            Stop();
            var listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                m_log.WarnFormat("Port {0} is not available: {1}", port, ex.Message);
                return false;
            }

            m_context = SynchronizationContext.Current;
            m_listener = listener;
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            m_log.InfoFormat("Server listening on port {0}", Port);
            new Thread(() => AcceptClients(listener)) { IsBackground = true, Name = "NovapointServer" }.Start();
            OnServerStatusChanged();
            return true;
        }

        /// <summary>
        /// Stops listening and closes every client connection.
        /// </summary>
        public void Stop()
        {
            if (m_listener == null)
            {
                return;
            }

            m_listener.Stop();
            m_listener = null;
            Port = 0;
            ConnectedClient[] clients;
            lock (m_clients)
            {
                clients = m_clients.ToArray();
            }
            foreach (var client in clients)
            {
                client.TcpClient.Close();
            }
            OnServerStatusChanged();
        }

        /// <summary>
        /// Executes the command with the strategy registered for its id.
        /// </summary>
        public void ExecuteCommand(ICommand command)
        {
            Type strategyType;
            if (!m_strategies.TryGetValue(command.CommandId, out strategyType))
            {
                m_log.WarnFormat("No strategy for command {0}", command.CommandId);
                command.Result.ErrorCode = (int)ErrorCodes.CommandNotImplemented;
                return;
            }

            lock (m_executeLock)
            {
                using (var strategy = (ServerCommandInvokerStrategy)Activator.CreateInstance(strategyType))
                {
                    strategy.ExecuteCommand(command);
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void LoadStrategies(string configFile)
        {
            m_strategies.Clear();
            if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile))
            {
                m_log.WarnFormat("Server configuration '{0}' not found: no command strategies", configFile);
                return;
            }

            var document = new XmlDocument();
            document.Load(configFile);
            foreach (XmlElement element in document.SelectNodes("/Server/Strategy"))
            {
                FieldInfo commandId = typeof(CommandIds).GetField(element.GetAttribute("command"), BindingFlags.Public | BindingFlags.Static);
                Type type = typeof(NovapointServer).Assembly.GetType(element.GetAttribute("type"));
                if (commandId == null || type == null)
                {
                    m_log.WarnFormat("Server configuration: unknown command or strategy in '{0}'", element.OuterXml);
                    continue;
                }
                m_strategies[(int)commandId.GetValue(null)] = type;
            }
        }

        private void AcceptClients(TcpListener listener)
        {
            while (true)
            {
                TcpClient tcpClient;
                try
                {
                    tcpClient = listener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    // the listener was stopped
                    return;
                }
                new Thread(() => ServeClient(tcpClient)) { IsBackground = true, Name = "NovapointServer client" }.Start();
            }
        }

        private void ServeClient(TcpClient tcpClient)
        {
            var formatter = new BinaryFormatter();
            ConnectedClient client = null;
            try
            {
                using (tcpClient)
                using (NetworkStream stream = tcpClient.GetStream())
                {
                    client = (ConnectedClient)formatter.Deserialize(stream);
                    client.Id = Interlocked.Increment(ref m_nextClientId);
                    client.TcpClient = tcpClient;
                    lock (m_clients)
                    {
                        m_clients.Add(client);
                    }
                    OnClientConnectionChanged(client, ConnectedClient.ClientConnectionStatus.Connected);

                    while (true)
                    {
                        var command = (ICommand)formatter.Deserialize(stream);
                        Execute(command);
                        formatter.Serialize(stream, command);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is System.Runtime.Serialization.SerializationException || ex is ObjectDisposedException || ex is InvalidCastException || ex is ArgumentException)
            {
                // the client left (its stream closed: not readable) or sent something that is not a command
                m_log.Debug("Client connection ended", ex);
            }
            finally
            {
                if (client != null)
                {
                    lock (m_clients)
                    {
                        m_clients.Remove(client);
                    }
                    OnClientConnectionChanged(client, ConnectedClient.ClientConnectionStatus.Disconnected);
                }
            }
        }

        private void Execute(ICommand command)
        {
            Exception error = null;
            SendOrPostCallback execute = state =>
            {
                try
                {
                    ExecuteCommand(command);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            };
            if (m_context != null)
            {
                m_context.Send(execute, null);
            }
            else
            {
                execute(null);
            }

            if (error != null)
            {
                m_log.Error(string.Format("Command {0} failed", command.CommandId), error);
                command.Result.ErrorCode = -1;
            }
        }

        private void OnClientConnectionChanged(ConnectedClient client, ConnectedClient.ClientConnectionStatus status)
        {
            ClientConnectionChanged?.Invoke(this, new ClientConnectionEventArgs(client, status));
        }

        private void OnServerStatusChanged()
        {
            ServerStatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
