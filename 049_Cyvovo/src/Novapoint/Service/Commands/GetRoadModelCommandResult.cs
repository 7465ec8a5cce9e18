using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a GetRoadModelCommand.
    /// </summary>
    [Serializable]
    public class GetRoadModelCommandResult : CommandResult
    {
        /// <summary>
        /// The codes this command answers with.
        /// </summary>
        public enum ErrorCodes
        {
            Successfully = 0,
            FileNotFound = -1,
            SelectionNotPresent = -2
        }

        /// <summary>
        /// The road model file, without its extension.
        /// </summary>
        public string RoadModelPath { get; set; }
    }
}
