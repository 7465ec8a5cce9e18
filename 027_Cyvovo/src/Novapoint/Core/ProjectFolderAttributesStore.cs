using System.IO;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Where a workset downloaded from the model server lies on this machine: its folder, its model file and the
    /// file the project's objects were downloaded to.
    /// </summary>
    public class ProjectFolderAttributesStore
    {
        private ProjectFolderAttributesStore(string quadriModelFullName)
        {
            FolderPath = Path.GetDirectoryName(quadriModelFullName) ?? string.Empty;
            ModelFileName = quadriModelFullName + QuadriModel.FileExtension;
            DownloadFileName = quadriModelFullName + DownloadFileExtension;
        }

        /// <summary>
        /// The extension of the file the model server's client library downloads a project's objects to (in the
        /// model database's XML form), beside the workset's model.
        /// </summary>
        public const string DownloadFileExtension = ".Download.xml";

        /// <param name="quadriModelFullName">The workset's model, without its extension.</param>
        public static ProjectFolderAttributesStore CreateFromLocalPath(string quadriModelFullName)
        {
            return new ProjectFolderAttributesStore(quadriModelFullName);
        }

        public string FolderPath { get; private set; }

        public string ModelFileName { get; private set; }

        public string DownloadFileName { get; private set; }
    }
}
