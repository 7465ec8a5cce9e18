using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Copies a query of one task to a query of another task.
    /// </summary>
    [Serializable]
    public class CopyQueryCommand : Command
    {
        public CopyQueryCommand()
            : base(CommandIds.CopyQueryCommand, new CopyQueryCommandResult())
        {
        }

        /// <summary>
        /// The query copied.
        /// </summary>
        public string SourceQueryName { get; set; }

        /// <summary>
        /// The task the query is copied from.
        /// </summary>
        public Guid SourceTaskGUID { get; set; }

        /// <summary>
        /// The query copied to.
        /// </summary>
        public string TargetQueryName { get; set; }

        /// <summary>
        /// The task the query is copied to.
        /// </summary>
        public Guid TargetTaskGUID { get; set; }
    }
}
