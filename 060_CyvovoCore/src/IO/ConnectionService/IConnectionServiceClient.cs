using System;

namespace Cyvovo.Core.IO.ConnectionService
{
    /// <summary>
    /// Common base of file and feature-service clients. IDataManager looks up a client by its
    /// ServiceClientType string.
    /// </summary>
    public interface IConnectionServiceClient
    {
		/// <summary>
		/// Connection type to be used to get these connections
		/// </summary>
        ConnectionType ConnectionType { get; }
		
		/// <summary>
		/// Type of the connection service client - name of the class
		/// </summary>
		string ServiceClientType { get;  }
		
		/// <summary>
		/// Name of the ConnectionService - human readable name of the service
		/// </summary>
		string ServiceClientName { get; }
	}
}
