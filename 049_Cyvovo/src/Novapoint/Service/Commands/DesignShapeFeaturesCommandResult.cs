using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a DesignShapeFeaturesCommand.
    /// </summary>
    [Serializable]
    public class DesignShapeFeaturesCommandResult : CommandResult
    {
    }
}
