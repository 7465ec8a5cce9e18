using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Asks whether a task has a calculation basis.
    /// </summary>
    [Serializable]
    public class TaskHasCalcBasisCommand : Command
    {
        public TaskHasCalcBasisCommand()
            : base(CommandIds.TaskHasCalcBasis, new TaskHasCalcBasisCommandResult())
        {
        }

        /// <summary>
        /// The task asked about.
        /// </summary>
        public Guid TaskGUID { get; set; }
    }
}
