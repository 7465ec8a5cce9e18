using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.IO;

namespace Cyvovo.Novapoint.Core.IO.ConversionModel
{
    /// <summary>
    /// The file formats a conversion rule file can convert from or to, as the registered import
    /// and export format adapters offer them, with the versions their readers and writers take.
    /// </summary>
    public static class ConversionAdapterFormat
    {
        /// <summary>The format adapters registered with the program (none before it has started).</summary>
        private static IEnumerable<ImExFormatAdapterBase> Adapters =>
            (ServiceManager.Instance?.GetService(typeof(ImExAdapterManager)) as ImExAdapterManager)?.Adapters
            ?? Enumerable.Empty<ImExFormatAdapterBase>();

        private static IEnumerable<ImExFormatAdapterBase> AdaptersOf(string formatName) =>
            Adapters.Where(a => string.Equals(a.SupportedFormatName, formatName, StringComparison.OrdinalIgnoreCase));

        /// <summary>The formats of the registered adapters, each once, less the model formats listed before them
        /// (<see cref="ConversionFileInfo.GetDefaultModelFormats"/>: the model file format has an adapter too).</summary>
        public static List<string> GetAvailableFormats()
        {
            return Adapters.Select(a => a.SupportedFormatName).Where(f => !string.IsNullOrEmpty(f))
                .Except(ConversionFileInfo.GetDefaultModelFormats(), StringComparer.OrdinalIgnoreCase).ToList();
        }

        /// <summary>True when a reader of the format takes versions.</summary>
        public static bool HasReaderVersion(string formatName)
        {
            return ReaderVersions(formatName).Count > 0;
        }

        /// <summary>The versions the readers of the format take.</summary>
        public static List<string> ReaderVersions(string formatName)
        {
            return AdaptersOf(formatName).Where(a => a.HasSupportedReaderVersions() && a.SupportedReaderVersions != null)
                .SelectMany(a => a.SupportedReaderVersions).Distinct().ToList();
        }

        /// <summary>True when a writer of the format takes versions.</summary>
        public static bool HasWriterVersion(string formatName)
        {
            return WriterVersion(formatName).Count > 0;
        }

        /// <summary>The versions the writers of the format write.</summary>
        public static List<string> WriterVersion(string formatName)
        {
            return AdaptersOf(formatName).Where(a => a.HasSupportedWriterVersions() && a.SupportedWriterVersions != null)
                .SelectMany(a => a.SupportedWriterVersions).Distinct().ToList();
        }
    }
}
