using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using log4net;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// The rest of the vector symbol drawing attributes: the symbol unpacked from its archive.
    /// </summary>
    public partial class VectorSymbolDrawingAttrs
    {
        private static readonly ILog s_Log = LogManager.GetLogger(typeof(VectorSymbolDrawingAttrs));

        /// <summary>
        /// Unpacks the symbol to the path, when it is not there yet, from the symbol archive its name
        /// runs through, e.g. "GeoSuite.zip\norway\Borehole.emf" in the styles' symbol folder
        /// (Configuration\Styles\Symbols): the name up to ".zip" is the archive, the rest its entry.
        /// </summary>
        /// <returns>True when the symbol is at the path.</returns>
        private static bool UnzipSymbolFile(string path, string symbolName)
        {
            if (File.Exists(path))
                return true;

            string name = (symbolName ?? string.Empty).Replace('/', '\\');
            int archiveEnd = name.IndexOf(".zip\\", StringComparison.OrdinalIgnoreCase);
            if (archiveEnd < 0)
            {
                s_Log.WarnFormat("The symbol {0} is in no symbol archive", symbolName);
                return false;
            }

            string archive = name.Substring(0, archiveEnd + 4);
            if (!Path.IsPathRooted(archive))
                archive = EnvironmentBase.AppPath + @"\Configuration\Styles\Symbols\" + archive;
            string entryName = name.Substring(archiveEnd + 5).Replace('\\', '/');

            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => string.Equals(e.FullName.Replace('\\', '/'), entryName, StringComparison.OrdinalIgnoreCase));
                if (entry == null)
                {
                    s_Log.WarnFormat("The symbol archive {0} holds no {1}", archive, entryName);
                    return false;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                entry.ExtractToFile(path, true);
            }
            return true;
        }
    }
}
