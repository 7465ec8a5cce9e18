/*
 * Builds the quantity take-off template folder path by joining the configured default config
 * folder with Templates and then QuantityTakeOff.
 */
using System.Collections.Generic;
using System.IO;
using Cyvovo.Beldalio.Core;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    public static class ConfigurationHelper
    {
        private const string TEMPLATES_FOLDER = "Templates";
        private const string QUANTITYTAKEOFF = "QuantityTakeOff";

        public static string GetQuantityTakeOffTemplateFolder()
        {
            List<string> folderCollection = new List<string>();

            string templateFolderBase = Path.Combine(BeldalioConfiguration.DefaultConfigFolder, TEMPLATES_FOLDER);
            // Path.Combine only joins the strings, and nothing here checks whether the folder
            // exists.
            return Path.Combine(templateFolderBase, QUANTITYTAKEOFF);
        }
    }
}
