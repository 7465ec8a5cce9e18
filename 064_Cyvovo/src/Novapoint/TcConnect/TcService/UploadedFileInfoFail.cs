using Cyvovo.Core.IO.ConnectionService;

namespace Cyvovo.Novapoint.TcConnect.TcService
{
    /// <summary>
    /// An upload result made by the caller rather than by the connection: an upload that could
    /// not start, or the outcome of a local write. UploadedSuccessfully and Filename are set by
    /// whoever makes it; Id stays empty, since no file was stored on the service.
    /// </summary>
    public class UploadedFileInfoFail : IUploadedFileInfo
    {
        public bool UploadedSuccessfully { get; set; }

        public string Filename { get; set; }

        public string Id { get; set; }
    }
}
