using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a HandleTaskDefinitionStringListPropertyCommand: the entry read.
    /// </summary>
    [Serializable]
    public class HandleTaskDefinitionStringListPropertyCommandResult : CommandResult
    {
        public string PropertyValue { get; set; }
    }
}
