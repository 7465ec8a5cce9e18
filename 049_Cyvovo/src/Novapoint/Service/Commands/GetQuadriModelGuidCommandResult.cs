using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetQuadriModelGuidCommand.
    /// </summary>
    [Serializable]
    public class GetQuadriModelGuidCommandResult : CommandResult
    {
        /// <summary>
        /// The model id, as text.
        /// </summary>
        public string QuadriModelGuid { get; set; }
    }
}
