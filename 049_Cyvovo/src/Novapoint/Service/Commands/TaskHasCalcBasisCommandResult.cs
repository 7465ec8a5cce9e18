using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// The answer to a TaskHasCalcBasisCommand.
    /// </summary>
    [Serializable]
    public class TaskHasCalcBasisCommandResult : CommandResult
    {
        /// <summary>
        /// Whether the task has a calculation basis.
        /// </summary>
        public bool HasCalcBasis { get; set; }
    }
}
