using System.IO;

namespace Cyvovo.Core.Configuration
{
    /// <summary>
    /// A drawing rule (or theme) file found under a folder of drawing rules; it is shown by its
    /// name, in menus that follow its sub folders.
    /// </summary>
    public class DrawingRuleItem
    {
        /// <param name="fileName">The drawing rule file.</param>
        /// <param name="rootFolder">The folder of drawing rules the file was found under.</param>
        /// <param name="itemType">Drawing rule or theme.</param>
        public DrawingRuleItem(FileInfo fileName, string rootFolder, DrawingRuleItemType itemType)
        {
            FileName = fileName;
            ItemType = itemType;
            string folder = fileName.DirectoryName ?? string.Empty;
            string root = (rootFolder ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            RelativeDisplayPath = root.Length > 0 && folder.StartsWith(root, System.StringComparison.OrdinalIgnoreCase)
                ? folder.Substring(root.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                : string.Empty;
        }

        public FileInfo FileName { get; }

        public DrawingRuleItemType ItemType { get; }

        /// <summary>
        /// The image shown with the item in menus; null for none.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        /// <summary>
        /// The file's name without its extension.
        /// </summary>
        public string DisplayName
        {
            get { return Path.GetFileNameWithoutExtension(FileName.Name); }
        }

        /// <summary>
        /// The sub folder of the drawing rules folder the file is in; empty for the folder itself.
        /// </summary>
        public string RelativeDisplayPath { get; }

        /// <summary>
        /// The sub folder and the name, e.g. "Road\Plan".
        /// </summary>
        public string RelativeDisplayName
        {
            get { return RelativeDisplayPath.Length == 0 ? DisplayName : Path.Combine(RelativeDisplayPath, DisplayName); }
        }

        public override string ToString()
        {
            return RelativeDisplayName;
        }
    }
}
