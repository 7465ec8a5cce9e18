using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the terrain model the program works with.
    /// </summary>
    [Serializable]
    public class GetTerrainModelCommand : Command
    {
        public GetTerrainModelCommand()
            : base(CommandIds.GetTerrainModelCommand, new GetTerrainModelCommandResult())
        {
        }
    }
}
