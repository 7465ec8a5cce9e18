using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a FindTasksOfAttachmentCommand.
    /// </summary>
    [Serializable]
    public class FindTasksOfAttachmentCommandResult : CommandResult
    {
        /// <summary>
        /// The ids of the tasks found.
        /// </summary>
        public List<string> TaskGUIDList { get; set; }
    }
}
