using System.Collections.Generic;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Tools;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Format adapter of the viewer's own model file (*.QuadriModel), the adapter the import, export and insert-model
    /// code look up by its format name "QuadriModel": its reader opens a model file as the model of the read, its
    /// writer copies a model's objects into a model file. The reader and writer classes come from the adapter's
    /// configuration (QuadriModelConfig.xml of the import/export plugins).
    /// </summary>
    public class QuadriModelAdapter : ImExNovapointFormatAdapterBase
    {
        public override string SupportedFormatName => "QuadriModel";

        public override List<string> SupportedExtensions => FormatExtensionsString(QuadriModel.FileExtension.TrimStart('.'));

        public override List<string> SupportedExportExtensions => SupportedExtensions;

        /// <summary>
        /// A model file is read and written as it stands: an import copies it into a destination of its feature
        /// catalogue, an export writes the model's objects as they are.
        /// </summary>
        public override bool IsConversionRequired()
        {
            return false;
        }

        /// <summary>
        /// The general reader options of the format: the serialized options given, else the last stored model file
        /// reader settings.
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
