using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.Toolkits
{
    /// <summary>
    /// Finds the default conversion rule file of a conversion from one format to another. The
    /// default rule of a conversion is named after it, "SOURCE_DESTINATION.xml", or
    /// "SOURCE_DESTINATION_VERSION.xml" for one version of the source format; the user's own
    /// folder is searched before the installed conversion rules.
    /// </summary>
    public class ConversionFileManager : IService
    {
        /// <summary>The user's own conversion rule folder; null when the user has none.</summary>
        public string MyConfigFilesFolder { get; set; }

        /// <summary>The default rule file of the conversion; null when there is none.</summary>
        public string GetDefaultConversionFile(string sourceFormat, string destinationFormat, string fileVersion)
        {
            if (string.IsNullOrEmpty(sourceFormat) || string.IsNullOrEmpty(destinationFormat))
            {
                return null;
            }

            var names = new List<string>();
            if (!string.IsNullOrEmpty(fileVersion))
            {
                names.Add($"{sourceFormat}_{destinationFormat}_{fileVersion}.xml");
            }
            names.Add($"{sourceFormat}_{destinationFormat}.xml");

            var folders = new[] { MyConfigFilesFolder, NovapointConfiguration.GetCurrentConfigConversionRuleFolder(), NovapointConfiguration.GetConversionFolder() }
                .Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f));

            return folders.SelectMany(f => names.Select(n => Path.Combine(f, n))).FirstOrDefault(File.Exists);
        }
    }
}
