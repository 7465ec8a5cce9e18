using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Tells which terrain model the client works with.
    /// </summary>
    [Serializable]
    public class SetTerrainModelCommand : Command
    {
        public SetTerrainModelCommand()
            : base(CommandIds.SetTerrainModelCommand, new SetTerrainModelCommandResult())
        {
        }

        /// <summary>
        /// The terrain model file.
        /// </summary>
        public string TerrainModelPath { get; set; }
    }
}
