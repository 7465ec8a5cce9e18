/*
 * Describes a file in the connection model: it adds a root flag, version, timestamps, last editor,
 * size, export flag, external path list and sequence number to ConnectedObject.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedFile : ConnectedObject
    {
        public ConnectedFile() : base()
        {
        }

        /// <summary>
        /// Path is set after the base copy finishes. ExternalPath is not among the copied values
        /// and stays null in the new instance.
        /// </summary>
        public ConnectedFile(ConnectedFile other) : base(other)
        {
            Path = other.Path;
            RootFolder = other.RootFolder;
            Version = other.Version;
            Created = other.Created;
            Modified = other.Modified;
            ModifiedBy = other.ModifiedBy;
            Size = other.Size;
            CanExport = other.CanExport;
            Sequence = other.Sequence;
        }

        public bool RootFolder { get; set; }
        public string Version { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public string ModifiedBy { get; set; }
        public long Size { get; set; }
        public bool CanExport { get; set; }
        public List<ConnectedPath> ExternalPath { get; set; }
        public long Sequence { get; set; }
    }
}
