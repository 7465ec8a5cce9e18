using Brimeto.Connect.Client.Models;
using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Beldalio.Extensions.BrimetoConnect
{
    /// <summary>
    /// The outcome of an upload to Brimeto Connect: the file name asked for and, when the upload
    /// succeeded, the folder item Connect made of it.
    /// </summary>
    public class UploadedFileInfoConnect : IUploadedFileInfo
    {
        public bool UploadedSuccessfully { get; set; }

        public string Filename { get; set; }

        /// <summary>The uploaded file in Connect; null when the upload failed.</summary>
        public FolderItem Item { get; set; }

        /// <summary>The uploaded file's Connect identifier; null when the upload failed.</summary>
        public string Id => Item?.Identifier;
    }
}
