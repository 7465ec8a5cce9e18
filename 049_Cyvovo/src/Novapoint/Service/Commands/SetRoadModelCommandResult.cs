using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a SetRoadModelCommand.
    /// </summary>
    [Serializable]
    public class SetRoadModelCommandResult : CommandResult
    {
    }
}
