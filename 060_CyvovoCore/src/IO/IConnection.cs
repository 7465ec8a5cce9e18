namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Specified the connection type.
    /// </summary>
    public enum ConnectionTypes
    {
        // Indeterminate back-end connection.
        Unknown,

        // Back-end connection that is using a local data source.
        Local,

        // Back-end connection that is using a data source that is not local and involves communication.
        Remote,

        // Back-end connection to files on this machine (a local data source).
        File = Local,
    }

    /// <summary>
    /// Generic interface of a class holding/handling connection information.
    /// </summary>
    public interface IConnection
    {
        /// <summary>
        /// The connection string to use to perform whatever with a (remote) data source.
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// Type of the connection.
        /// </summary>
        ConnectionTypes ConnectionType { get; }

        /// <summary>
        /// Connection arguments.
        /// </summary>
        ConnectionArgs Args { get; set;  }
    }
}
