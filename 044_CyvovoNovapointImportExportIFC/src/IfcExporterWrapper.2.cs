using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.ImportExport.IFC
{
    /// <summary>
    /// The export through the native IFC exporter that the IFC writer calls.
    /// </summary>
    public unsafe partial class IfcExporterWrapper
    {
        public IfcExporterWrapper()
        {
            m_exporter = NativeModule.NewExporter();
        }

        /// <summary>
        /// Writes the features to the file by the options given.
        /// </summary>
        public void Export(QuadriFeatureSet features, string fileName, IfcExportOptionsWrapper options, log4net.ILog log, IProgressItem progress)
        {
            NativeModule.Export(m_exporter, features, fileName, (IfcExportOptions*)options.OptionsPtr, log, progress);
        }
    }
}
