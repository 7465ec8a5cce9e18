using System;
using System.Collections.Generic;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// Runs the edit commands of a binder and keeps them for undo and redo. Executing a new
    /// command drops the commands that were undone.
    /// </summary>
    public class EditManager
    {
        private readonly Stack<ICommand> m_UndoStack = new Stack<ICommand>();
        private readonly Stack<ICommand> m_RedoStack = new Stack<ICommand>();

        /// <summary>Executes a command and keeps it for undo.</summary>
        /// <param name="command">The command.</param>
        public void Execute(ICommand command)
        {
            if (command == null)
                throw new ArgumentNullException("command");

            command.Execute();
            m_UndoStack.Push(command);
            m_RedoStack.Clear();
        }

        /// <summary>Undoes the command executed last; does nothing when there is none.</summary>
        public void Undo()
        {
            if (m_UndoStack.Count == 0)
                return;

            ICommand command = m_UndoStack.Pop();
            command.Undo();
            m_RedoStack.Push(command);
        }

        /// <summary>Executes again the command undone last; does nothing when there is none.</summary>
        public void Redo()
        {
            if (m_RedoStack.Count == 0)
                return;

            ICommand command = m_RedoStack.Pop();
            command.Execute();
            m_UndoStack.Push(command);
        }
    }
}
