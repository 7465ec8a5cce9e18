/*
 * Read-only settings a feature service client returns: the provider name, the file list, the
 * schema file and the format.
 */
using System.Collections.ObjectModel;

namespace Cyvovo.Core.IO.ConnectionService
{
	public interface IConnectOptions
	{
		string ConnectedServiceProvider { get; }

		Collection<string> Files { get; }

		string SchemaFile { get; }

		string Format { get; }		
	}

}
