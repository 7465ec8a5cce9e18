using System.Collections.Generic;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// A command made of other commands, run as one step: they execute in order and are undone
    /// in reverse order.
    /// </summary>
    public abstract class CompositeCommandBase : ICommand
    {
        private readonly List<ICommand> m_Commands = new List<ICommand>();

        /// <summary>Initializes a new, empty instance of the <see cref="CompositeCommandBase"/> class.</summary>
        protected CompositeCommandBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeCommandBase"/> class. The
        /// commands are copied, so the caller can empty its own list afterwards.
        /// </summary>
        /// <param name="commands">The commands to run as one.</param>
        protected CompositeCommandBase(IEnumerable<ICommand> commands)
        {
            m_Commands.AddRange(commands);
        }

        /// <summary>Executes the commands in order.</summary>
        public virtual void Execute()
        {
            foreach (ICommand command in m_Commands)
                command.Execute();
        }

        /// <summary>Undoes the commands in reverse order.</summary>
        public virtual void Undo()
        {
            for (int i = m_Commands.Count - 1; i >= 0; i--)
                m_Commands[i].Undo();
        }
    }
}
