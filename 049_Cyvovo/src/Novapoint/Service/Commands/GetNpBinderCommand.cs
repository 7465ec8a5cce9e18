using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks for the name and folder of the current binder.
    /// </summary>
    [Serializable]
    public class GetNpBinderCommand : Command
    {
        public GetNpBinderCommand()
            : base(CommandIds.GetNpBinder, new GetNpBinderCommandResult())
        {
        }
    }
}
