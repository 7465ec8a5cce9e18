using System.Collections.Generic;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// The CompositeCommand composes one or more ICommands.
    /// </summary>
    public class CompositeCommand : CompositeCommandBase
    {
        /// <summary>
        /// Constructs an instance of <see cref="CompositeCommand"/>.
        /// </summary>
        public CompositeCommand()
        {
        }

        /// <summary>
        /// Constructs an instance of <see cref="CompositeCommand"/>, passing
        /// in a list of commands to be initially aggregated.
        /// </summary>
        /// <param name="commands">Child commands that must be added to the CompositeCommand.</param>
        public CompositeCommand(IEnumerable<ICommand> commands)
            : base(commands)
        {
        }
    }
}
