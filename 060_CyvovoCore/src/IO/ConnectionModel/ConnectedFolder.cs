/*
 * Represents a folder, adding a root flag and a version identifier to ConnectedObject. The copy
 * constructor is protected, so only derived types can copy a folder.
 */
namespace Cyvovo.Core.IO.ConnectionModel
{
    public class ConnectedFolder : ConnectedObject
    {
        public const string FOLDER = "Folder";

        public ConnectedFolder() : base()
        {
        }

        protected ConnectedFolder(ConnectedFolder other) : base(other)
        {
            RootFolder = other.RootFolder;
            Path = other.Path;
            VersionIdentifier = other.VersionIdentifier;
        }
        public bool RootFolder { get; set; }
        public string VersionIdentifier { get; set; }
    }
}
