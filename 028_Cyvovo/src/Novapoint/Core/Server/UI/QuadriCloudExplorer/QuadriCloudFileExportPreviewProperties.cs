/*
 * Extends the project preview properties with a file export's format and parameters. Both are
 * marked Browsable(false), which keeps them out of a PropertyGrid while code can still read them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{

    public class QuadriCloudFileExportPreviewProperties : QuadriCloudProjectPreviewProperties
    {
        /// <summary>
        /// The FileExport and type registry string also go to the base constructor before the two
        /// extra values are copied.
        /// </summary>
        public QuadriCloudFileExportPreviewProperties(FileExport fileExport, string typeRegistryString) : base(fileExport, typeRegistryString)
        {
            ExportFormat = fileExport.ExportFormat;
            Parameters = fileExport.Parameters;
        }

        [Browsable(false)]
        public Dictionary<string,string> Parameters { get; private set;}

        [Browsable(false)]
        public ExportFormatEnum ExportFormat { get; private set; }
    }
}
