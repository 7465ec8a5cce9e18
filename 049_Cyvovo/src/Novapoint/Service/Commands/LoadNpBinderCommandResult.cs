using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a LoadNpBinderCommand.
    /// </summary>
    [Serializable]
    public class LoadNpBinderCommandResult : CommandResult
    {
    }
}
