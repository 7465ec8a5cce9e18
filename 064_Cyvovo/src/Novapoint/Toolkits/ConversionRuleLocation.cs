/*
 * Remembers a conversion rule file by name and full path, and can find it again in one of four
 * places: the installation, configuration, project and user rule folders.
 * GetConversionRuleCategoryFromPath classifies a path and only returns the category. The caller
 * stores it in ConversionRuleCategory. VerifyOrReplaceFilePath then reads that property to rebuild
 * FullPathFileName from the matching folder, setting it to an empty string when the file cannot be
 * found there.
 */
using System.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using static Cyvovo.Novapoint.Core.ConversionFileFilter;

namespace Cyvovo.Novapoint.Toolkits
{
    public class ConversionRuleLocation
    {
        /// <summary>
        /// The category is not set here. It keeps the enum's default until a caller assigns it.
        /// </summary>
        public ConversionRuleLocation(string file)
        {
            FileName = Path.GetFileName(file);
            FullPathFileName = file;
        }

        public string FileName { get; set; }
        public ConversionRuleCategoryEnum ConversionRuleCategory { get; set; }
        public string FullPathFileName { get; set; }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. The installation and
        /// configuration checks are substring matches on the directory, so subfolders also match.
        /// The project check requires an exact match with one of the project rule folders. The user
        /// check is reversed: the user folder string must contain the directory.
        /// </summary>
        public ConversionRuleCategoryEnum GetConversionRuleCategoryFromPath(string file)
        {
            var folderName = Path.GetDirectoryName(file);
            if (folderName.Contains(NovapointConfiguration.GetConversionFolder()))
            {
                return ConversionRuleCategoryEnum.INSTALLATION_CONVERSION_RULE;
            }

            if (folderName.Contains(NovapointConfiguration.GetCurrentConfigConversionRuleFolder()))
            {
                return ConversionRuleCategoryEnum.CONFIG_CONVERSION_RULE;
            }

            var folders = ProjectRuleTaskHelper.GetProjectRuleFolders(
                ProjectRuleType.CONVERSION_RULE,
                Novapoint.CurrentBinder.ActiveModel);
            if (folders.Contains(folderName))
            {
                return ConversionRuleCategoryEnum.PROJECT_CONVERSION_RULE;
            }

            if (NovapointConfiguration.GetUserConversionFolder().Contains(folderName))
            {
                return ConversionRuleCategoryEnum.USER_CONVERSION_RULE;
            }

            return ConversionRuleCategoryEnum.UNKNOWN;
        }

        /// <summary>
        /// UNKNOWN and any unlisted category clear the path, so callers can test for an empty
        /// string.
        /// </summary>
        public void VerifyOrReplaceFilePath()
        {
            switch (ConversionRuleCategory)
            {
                case ConversionRuleCategoryEnum.INSTALLATION_CONVERSION_RULE:
                    FullPathFileName = GetFilePath(NovapointConfiguration.GetConversionFolder());
                    break;

                case ConversionRuleCategoryEnum.CONFIG_CONVERSION_RULE:
                    FullPathFileName = GetFilePath(NovapointConfiguration.GetCurrentConfigConversionRuleFolder());
                    break;

                case ConversionRuleCategoryEnum.PROJECT_CONVERSION_RULE:
                    FullPathFileName = GetFilePathFromProjectRuleFolders();
                    break;

                case ConversionRuleCategoryEnum.USER_CONVERSION_RULE:
                    FullPathFileName = GetFilePathFromUserConversionRuleFolders();
                    break;

                default:
                    FullPathFileName = string.Empty;
                    break;
            }
        }

        private string GetFilePath(string folder)
        {
            // Only the stored file name is used. The old directory is discarded and the file is
            // looked up in the given folder.
            var filePath = Path.Combine(folder, FileName);
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }

            return filePath;
        }

        private string GetFilePathFromProjectRuleFolders()
        {
            var folders = ProjectRuleTaskHelper.GetProjectRuleFolders(
                ProjectRuleType.CONVERSION_RULE,
                Novapoint.CurrentBinder.ActiveModel);
            // Folders are tried in the order returned, and the first one containing the file wins.
            foreach (var folder in folders)
            {
                var filePath = Path.Combine(folder, FileName);
                if (File.Exists(filePath))
                {
                    return filePath;
                }
            }
            return string.Empty;
        }

        private string GetFilePathFromUserConversionRuleFolders()
        {
            // A user rule keeps its current path while that file still exists. Only otherwise is
            // it looked up in the configured user conversion folder.
            var filePath = FullPathFileName;
            if (File.Exists(filePath))
            {
                return filePath;
            }
            var folder = NovapointConfiguration.GetUserConversionFolder();
            filePath = Path.Combine(folder, FileName);
            if (!File.Exists(filePath))
            {
                return string.Empty;
            }
            return filePath;
        }
    }
}
