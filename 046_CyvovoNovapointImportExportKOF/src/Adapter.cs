using System.Collections.Generic;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Novapoint.ImportExport.KOF
{
    /// <summary>
    /// Format adapter for KOF coordinate files (*.kof): its reader reads them into a model of the KOF feature
    /// catalogue, its writer writes a model's points and lines back. The reader and writer classes and the catalogue
    /// come from the adapter's configuration (KOFConfig.xml of the import/export plugins).
    /// </summary>
    public class Adapter : ImExNovapointFormatAdapterBase
    {
        public override string SupportedFormatName => "KOF";

        public override List<string> SupportedExtensions => FormatExtensionsString("kof");

        public override List<string> SupportedExportExtensions => FormatExtensionsString("kof");

        /// <summary>
        /// The writer writes any feature as it stands (its name, its code attribute found by name, its points): an
        /// export needs no conversion rules.
        /// </summary>
        public override bool IsExportConversionRequired()
        {
            return false;
        }

        /// <summary>
        /// The general reader options of the format: the serialized options given, else the last stored KOF reader
        /// settings.
        /// </summary>
        public override ImExFormatAdapterOptionsBase CreateReaderOptions(string serializedAdapterOptions = "")
        {
            var options = new ReadOptionsBase();
            options.SerializedAdapterSpecificOptions = serializedAdapterOptions;
            if (string.IsNullOrEmpty(serializedAdapterOptions))
            {
                options.GetLastReaderSettings(SupportedFormatName);
            }
            else
            {
                options.Deserialize(serializedAdapterOptions);
            }
            return options;
        }
    }
}
