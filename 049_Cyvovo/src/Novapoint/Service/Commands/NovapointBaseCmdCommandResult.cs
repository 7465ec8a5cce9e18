using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a NovapointBaseCmdCommand.
    /// </summary>
    [Serializable]
    public class NovapointBaseCmdCommandResult : CommandResult
    {
        /// <summary>
        /// What was done, as text.
        /// </summary>
        public string Message { get; set; }
    }
}
