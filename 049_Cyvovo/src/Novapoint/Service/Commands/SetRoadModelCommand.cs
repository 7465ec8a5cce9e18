using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Tells that the road model of the active model was set.
    /// </summary>
    [Serializable]
    public class SetRoadModelCommand : Command
    {
        public SetRoadModelCommand()
            : base(CommandIds.SetRoadModelCommand, new SetRoadModelCommandResult())
        {
        }
    }
}
