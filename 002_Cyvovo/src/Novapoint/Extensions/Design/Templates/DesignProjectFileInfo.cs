/*
 * Holds what a design project template entry says about its file: the file itself plus
 * semicolon-separated extension strings. The getters split these strings into trimmed lists that
 * the applier uses for its sibling-file search.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DesignProjectFileInfo : TemplateFileInfoBase
    {
        #region Initialize
        public DesignProjectFileInfo()
            : base(null)
        {
        }

        public DesignProjectFileInfo(FileInfo fileInfo)
            : base(fileInfo)
        {
        }

        public DesignProjectFileInfo(string fileName)
            : base(new FileInfo(fileName))
        {
        }
        #endregion

        #region Public proporties
        /// <summary>
        /// Stored and written back by the section handler, but not part of any extension list
        /// below.
        /// </summary>
        public string FileExtension { get; set; }
        public string RequiredFileExtensions { get; set; }
        public string OptionalFileExtensions { get; set; }

        public List<string> GetRequiredExtensionsList()
        {
            var extList = new List<string>();
            AddToExtensionList(extList, RequiredFileExtensions);
            return extList;
        }

        public List<string> GetOptionalExtensionsList()
        {
            var extList = new List<string>();
            AddToExtensionList(extList, OptionalFileExtensions);
            return extList;
        }

        /// <summary>
        /// Required entries come first, then optional ones; duplicates are kept.
        /// </summary>
        public List<string> GetLegalExtensionsList()
        {
            var extList = new List<string>();
            AddToExtensionList(extList, RequiredFileExtensions);
            AddToExtensionList(extList, OptionalFileExtensions);
            return extList;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Example: " .a; .b;;" gives ".a" and ".b", because empty pieces are removed before
        /// trimming; a piece of only spaces, as in "a; ;b", survives as an empty string. A null
        /// string adds nothing.
        /// </summary>
        private static void AddToExtensionList(List<string> extList, string extensions)
        {
            if (extensions == null)
                return;

            string[] splitExtensions = extensions.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            extList.AddRange(splitExtensions.Select(s => s.Trim()));
        }
        #endregion
    }
}
