using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the name and folder of the active model of the current binder.
    /// </summary>
    [Serializable]
    public class GetQuadriModelCommand : Command
    {
        public GetQuadriModelCommand()
            : base(CommandIds.GetQuadriModel, new GetQuadriModelCommandResult())
        {
        }
    }
}
