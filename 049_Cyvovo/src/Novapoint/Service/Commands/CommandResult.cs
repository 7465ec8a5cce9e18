using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a command. ErrorCode 0 means success; each command names its own other codes.
    /// </summary>
    [Serializable]
    public class CommandResult
    {
        public int ErrorCode { get; set; }
    }
}
