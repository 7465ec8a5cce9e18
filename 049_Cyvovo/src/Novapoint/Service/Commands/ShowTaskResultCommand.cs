using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Shows the result of a task in a window of the given type, drawn with the given drawing rule.
    /// </summary>
    [Serializable]
    public class ShowTaskResultCommand : Command
    {
        public ShowTaskResultCommand()
            : base(CommandIds.ShowTaskResult, new ShowTaskResultCommandResult())
        {
        }

        /// <summary>
        /// The task whose result is shown.
        /// </summary>
        public Guid TaskGUID { get; set; }

        /// <summary>
        /// The window type, by the name of its drawing rule type (e.g. GraphicalWindow).
        /// </summary>
        public string WindowType { get; set; }

        /// <summary>
        /// Part of the file path of the drawing rule to draw with.
        /// </summary>
        public string DrawingRuleName { get; set; }
    }
}
