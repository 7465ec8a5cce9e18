using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.TcConnect.TcService
{
    /// <summary>
    /// Makes the <see cref="ConnectAccessControllerOptions"/> of a tool from what the tool's
    /// options remember of the connection it used last.
    /// </summary>
    public static class ConnectOptionsHelper
    {
        /// <summary>
        /// Import: the files read last time (with their revisions), their place and format.
        /// </summary>
        public static ConnectAccessControllerOptions SetAccessControllerOptions(List<string> adapterFilters, OpenFileToolOptions fileOptions)
        {
            List<string> files = fileOptions.OriginalFiles.Any() ? fileOptions.OriginalFiles : fileOptions.Filenames.ToList();
            return new ConnectAccessControllerOptions
            {
                SelectedFiles = files.Select((file, i) => new Tuple<string, string>(file, fileOptions.VersionForFilenames.ElementAtOrDefault(i) ?? string.Empty)).ToList(),
                SelectedFilter = fileOptions.TemplateFilter,
                AdapterFilterList = adapterFilters,
                SelectedServiceProvider = fileOptions.ConnectedServiceProvider,
                SelectedProject = fileOptions.ConnectedProject,
                SelectedObjectList = fileOptions.ConnectedObjects,
                SelectedIdPathList = fileOptions.ConnectedSelectionIdPathList,
                SelectedRepositoryId = fileOptions.ConnectedRepositoryId
            };
        }

        /// <summary>
        /// Export in one format: the place used last time and the name of the file to write.
        /// </summary>
        public static ConnectAccessControllerOptions SetAccessControllerExportOptions(string adapterFilter, ExternalDeliveryToolOptions options, string outputFileName)
        {
            return new ConnectAccessControllerOptions
            {
                SelectedFilter = adapterFilter,
                AdapterFilterList = new List<string> { adapterFilter },
                SelectedServiceProvider = options.ConnectedServiceProvider,
                SelectedProject = options.ConnectedProject,
                SelectedObjectList = options.ConnectedObjects,
                SelectedIdPathList = options.ConnectedSelectionIdPathList,
                SelectedRepositoryId = options.ConnectedRepositoryId,
                OutPutFileName = outputFileName
            };
        }

        /// <summary>
        /// Export with the save tool: its adapter's format and its first file name.
        /// </summary>
        public static ConnectAccessControllerOptions SetAccessControllerExportOptions(SaveFileToolOptions saveOptions, ExternalDeliveryToolOptions options)
        {
            return SetAccessControllerExportOptions(saveOptions.SelectedAdapter?.Filter, options, saveOptions.SaveFileName.FirstOrDefault());
        }
    }
}
