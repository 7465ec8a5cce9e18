using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the file of an attachment of a task.
    /// </summary>
    [Serializable]
    public class GetTaskAttachmentCommand : Command
    {
        public GetTaskAttachmentCommand()
            : base(CommandIds.GetTaskAttachmentCommand, new GetTaskAttachmentCommandResult())
        {
        }

        public const long PathWithExtension = 0;
        public const long PathWithoutExtension = 1;
        public const long FilenameWithoutExtension = 2;

        /// <summary>
        /// The task.
        /// </summary>
        public Guid TaskGUID { get; set; }

        /// <summary>
        /// The attachment property; empty for the task's attachment.
        /// </summary>
        public string AttachmentName { get; set; }

        /// <summary>
        /// How the file is answered: PathWithExtension, PathWithoutExtension or FilenameWithoutExtension.
        /// </summary>
        public long PathAndExtensionFlag { get; set; }
    }
}
