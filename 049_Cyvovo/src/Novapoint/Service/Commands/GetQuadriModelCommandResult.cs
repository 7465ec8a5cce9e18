using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetQuadriModelCommand.
    /// </summary>
    [Serializable]
    public class GetQuadriModelCommandResult : CommandResult
    {
        /// <summary>
        /// The model name.
        /// </summary>
        public string QuadriModelName { get; set; }

        /// <summary>
        /// The folder the model file is in.
        /// </summary>
        public string QuadriModelPath { get; set; }
    }
}
