using System.Collections.Generic;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;

namespace Cyvovo.Novapoint.ImportExport.DWG
{
    /// <summary>
    /// The DWG format adapter (import only): DWG and DXF drawings read by the DWG reader with the DWG read options,
    /// by the settings last stored for the format (the reader has no settings dialog of its own).
    /// </summary>
    public class Adapter : ImExNovapointFormatAdapterBase
    {
        public override ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions = "")
        {
            var options = new ReadOptions();
            options.GetLastReaderSettings(SupportedFormatName);
            options.SerializedAdapterSpecificOptions = serializedAdapterOptions;
            return options;
        }

        public override ImExNovapointWriterOptions CreateWriterOptions()
        {
            return null;
        }

        public override ImExNovapointWriterOptions CreateWriterOptions(string serializedAdapterOptions)
        {
            return null;
        }

        public override List<string> SupportedExtensions { get { return FormatExtensionsString("dwg;dxf"); } }

        public override string SupportedFormatName { get { return "DWG"; } }

        public override bool HasWriterUserInterface() { return false; }

        public override bool HasReaderUserInterface() { return false; }

        public override bool ShowWriterUserInterface(ImExNovapointWriterOptions imExOptions) { return false; }

        public override bool ShowReaderUserInterface(ImExFormatAdapterOptionsBase options) { return false; }
    }
}
