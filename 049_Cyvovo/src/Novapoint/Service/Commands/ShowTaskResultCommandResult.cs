using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a ShowTaskResultCommand.
    /// </summary>
    [Serializable]
    public class ShowTaskResultCommandResult : CommandResult
    {
    }
}
