using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Reads or edits one entry of a string list property of a task's last execution.
    /// </summary>
    [Serializable]
    public class HandleTaskDefinitionStringListPropertyCommand : Command
    {
        public HandleTaskDefinitionStringListPropertyCommand()
            : base(CommandIds.HandleTaskDefinitionStringListProperty, new HandleTaskDefinitionStringListPropertyCommandResult())
        {
        }

        /// <summary>
        /// The task.
        /// </summary>
        public Guid TaskGUID { get; set; }

        /// <summary>
        /// The string list property, by its name in the task's type.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The entry; for an insert, a negative index appends.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The value written.
        /// </summary>
        public string PropertyValue { get; set; }
    }
}
