using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a SetTerrainModelCommand.
    /// </summary>
    [Serializable]
    public class SetTerrainModelCommandResult : CommandResult
    {
    }
}
