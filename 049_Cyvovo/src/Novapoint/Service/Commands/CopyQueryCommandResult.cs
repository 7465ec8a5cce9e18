using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a CopyQueryCommand.
    /// </summary>
    [Serializable]
    public class CopyQueryCommandResult : CommandResult
    {
    }
}
