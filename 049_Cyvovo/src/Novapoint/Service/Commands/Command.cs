using System;

namespace Cyvovo.Novapoint.Service.Commands
{
    /// <summary>
    /// Base of the commands: holds the id and the result the command is made with.
    /// Commands and results are serializable, so the server can take them from and hand them back to a client.
    /// </summary>
    [Serializable]
    public abstract class Command : ICommand
    {
        private readonly int m_commandId;
        private readonly CommandResult m_result;

        protected Command(int commandId, CommandResult result)
        {
            m_commandId = commandId;
            m_result = result;
        }

        public int CommandId
        {
            get { return m_commandId; }
        }

        public dynamic Result
        {
            get { return m_result; }
        }
    }
}
