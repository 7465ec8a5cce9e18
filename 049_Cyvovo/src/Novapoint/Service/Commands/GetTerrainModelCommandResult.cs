using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetTerrainModelCommand.
    /// </summary>
    [Serializable]
    public class GetTerrainModelCommandResult : CommandResult
    {
        /// <summary>
        /// The terrain model.
        /// </summary>
        public string TerrainModelPath { get; set; }
    }
}
