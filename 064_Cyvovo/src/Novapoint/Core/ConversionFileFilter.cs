using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Chooses conversion rule files: by the formats and versions they convert from and to (an
    /// empty value takes any), and by the folders they lie in (the rule category).
    /// </summary>
    public class ConversionFileFilter
    {
        /// <summary>Where a conversion rule lies.</summary>
        public enum ConversionRuleCategoryEnum
        {
            /// <summary>Every folder: installed, current configuration, user and project rules.</summary>
            All,
            /// <summary>The installed rules every configuration uses.</summary>
            Default,
            /// <summary>The installed rules of the current configuration.</summary>
            Config,
            /// <summary>The user's own rules.</summary>
            User,
            /// <summary>The rules attached to the project.</summary>
            ProjectRule,
            /// <summary>Any rule a conversion of a model may use: every folder, as All.</summary>
            Generic,
            /// <summary>A rule in none of these folders.</summary>
            UNKNOWN,

            // Files of other versions name some values by other names: those stand for the same value.
            INSTALLATION_CONVERSION_RULE = Default,
            CONFIG_CONVERSION_RULE = Config,
            USER_CONVERSION_RULE = User,
            PROJECT_CONVERSION_RULE = ProjectRule
        }

        /// <summary>A filter that lets every rule file through.</summary>
        public ConversionFileFilter()
            : this(null, null, null, null)
        {
        }

        public ConversionFileFilter(string sourceFormat, string destinationFormat, string sourceVersion, string destinationVersion,
            ConversionRuleCategoryEnum category = ConversionRuleCategoryEnum.All)
        {
            SourceFormat = sourceFormat;
            DestinationFormat = destinationFormat;
            SourceVersion = sourceVersion;
            DestinationVersion = destinationVersion;
            Category = category;
        }

        public string SourceFormat { get; }

        public string DestinationFormat { get; }

        public string SourceVersion { get; }

        public string DestinationVersion { get; }

        public ConversionRuleCategoryEnum Category { get; }

        /// <summary>
        /// The folders of the filter's category, the project rule folders given included where the
        /// category takes them.
        /// </summary>
        public IEnumerable<string> Folders(IEnumerable<string> projectRuleFolders)
        {
            var folders = new List<string>();
            if (Category == ConversionRuleCategoryEnum.Default || IsEveryFolder)
            {
                folders.Add(NovapointConfiguration.GetConversionFolder());
            }
            if (Category == ConversionRuleCategoryEnum.Config || IsEveryFolder)
            {
                folders.Add(NovapointConfiguration.GetCurrentConfigConversionRuleFolder());
            }
            if (Category == ConversionRuleCategoryEnum.User || IsEveryFolder)
            {
                folders.Add(NovapointConfiguration.GetUserConversionFolder());
            }
            if ((Category == ConversionRuleCategoryEnum.ProjectRule || IsEveryFolder) && projectRuleFolders != null)
            {
                folders.AddRange(projectRuleFolders);
            }

            return folders.Where(f => !string.IsNullOrEmpty(f)).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        private bool IsEveryFolder => Category == ConversionRuleCategoryEnum.All || Category == ConversionRuleCategoryEnum.Generic;

        /// <summary>
        /// True when the rule converts from the filter's source format and version to its
        /// destination format and version; a rule written for no version takes every version.
        /// </summary>
        public bool Matches(ConversionFileInfo rule)
        {
            return Same(SourceFormat, rule.SourceFormat, false)
                && Same(DestinationFormat, rule.DestinationFormat, false)
                && Same(SourceVersion, rule.SourceVersion, true)
                && Same(DestinationVersion, rule.DestinationVersion, true);
        }

        private static bool Same(string wanted, string value, bool emptyValueTakesAny)
        {
            if (string.IsNullOrEmpty(wanted) || (emptyValueTakesAny && string.IsNullOrEmpty(value)))
            {
                return true;
            }

            return string.Equals(wanted, value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
