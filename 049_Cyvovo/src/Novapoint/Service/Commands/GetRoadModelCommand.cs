using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the road model file of a road task.
    /// </summary>
    [Serializable]
    public class GetRoadModelCommand : Command
    {
        public GetRoadModelCommand()
            : base(CommandIds.GetRoadModelCommand, new GetRoadModelCommandResult())
        {
        }

        /// <summary>
        /// The road task.
        /// </summary>
        public Guid TaskGUID { get; set; }
    }
}
