using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.TcConnect.TcService
{
    /// <summary>
    /// What a tool remembers of an earlier use of a connection, handed to
    /// <see cref="ConnectAccessController"/> so that it finds the same place again: the project
    /// and the objects (folders) below it, by name and by id, the files chosen there and the
    /// format filter. For an export it also carries the local file that is written and then
    /// uploaded.
    /// </summary>
    public class ConnectAccessControllerOptions
    {
        /// <summary>
        /// The files chosen earlier: file name (or path) and its revision.
        /// </summary>
        public List<Tuple<string, string>> SelectedFiles { get; set; }

        /// <summary>
        /// The format filter chosen earlier, e.g. "LandXML (*.xml)|*.xml".
        /// </summary>
        public string SelectedFilter { get; set; }

        /// <summary>
        /// The format filters of the adapters that can read or write the files.
        /// </summary>
        public List<string> AdapterFilterList { get; set; }

        /// <summary>
        /// The service client type of the connection, e.g. "BrimetoConnect".
        /// </summary>
        public string SelectedServiceProvider { get; set; }

        /// <summary>
        /// Name of the project (the first entry of the selection path).
        /// </summary>
        public string SelectedProject { get; set; }

        /// <summary>
        /// Names of the objects below the project, from the top down to the selected one.
        /// </summary>
        public List<string> SelectedObjectList { get; set; }

        /// <summary>
        /// Ids of the whole selection path, the project included.
        /// </summary>
        public List<string> SelectedIdPathList { get; set; }

        /// <summary>
        /// The repository chosen on a connection that has several.
        /// </summary>
        public string SelectedRepositoryId { get; set; }

        /// <summary>
        /// Export: the local file that is written and then uploaded. Before a location is chosen
        /// it holds the suggested name.
        /// </summary>
        public string OutPutFileName { get; set; }
    }
}
