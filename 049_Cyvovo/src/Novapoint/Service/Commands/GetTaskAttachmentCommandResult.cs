using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetTaskAttachmentCommand.
    /// </summary>
    [Serializable]
    public class GetTaskAttachmentCommandResult : CommandResult
    {
        /// <summary>
        /// The attachment file, as asked for.
        /// </summary>
        public string AttachmentFile { get; set; }
    }
}
