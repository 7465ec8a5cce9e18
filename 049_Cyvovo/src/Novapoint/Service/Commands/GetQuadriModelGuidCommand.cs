using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the id of the active model of the current binder.
    /// </summary>
    [Serializable]
    public class GetQuadriModelGuidCommand : Command
    {
        public GetQuadriModelGuidCommand()
            : base(CommandIds.GetQuadriModelGuid, new GetQuadriModelGuidCommandResult())
        {
        }
    }
}
