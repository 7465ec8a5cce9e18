using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the tasks that have a file as attachment.
    /// </summary>
    [Serializable]
    public class FindTasksOfAttachmentCommand : Command
    {
        public FindTasksOfAttachmentCommand()
            : base(CommandIds.FindTasksOfAttachmentCommand, new FindTasksOfAttachmentCommandResult())
        {
        }

        /// <summary>
        /// How an attachment is compared with the file asked for.
        /// </summary>
        public enum PathAndExtensionCompareModes
        {
            FullPathAndExtension = 0,
            FullPathNoExtension = 1,
            FileNameNoExtension = 2
        }

        /// <summary>
        /// The attachment file.
        /// </summary>
        public string File { get; set; }

        /// <summary>
        /// How file names are compared: one of PathAndExtensionCompareModes.
        /// </summary>
        public long PathAndExtensionFlag { get; set; }
    }
}
