// Stand-in for the Brimeto Connect client library: a file or folder in a project's folder.
using System;

namespace Brimeto.Connect.Client.Models
{
    public class FolderItem
    {
        /// <summary>"FILE" or "FOLDER".</summary>
        public string Type { get; set; }
        public string Identifier { get; set; }
        /// <summary>Changes with every upload of the file.</summary>
        public string VersionIdentifier { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
        /// <summary>The number of the file's version, from 1.</summary>
        public int? Revision { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
        public DateTimeOffset? ModifiedOn { get; set; }
        public User ModifiedBy { get; set; }
    }
}
