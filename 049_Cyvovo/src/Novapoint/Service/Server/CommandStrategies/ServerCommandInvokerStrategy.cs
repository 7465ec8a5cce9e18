using System;
using Cyvovo.Novapoint.Service.Commands;

namespace Cyvovo.Novapoint.Service.Server.CommandStrategies
{
    /// <summary>
    /// Base of the strategies the server hands its commands to. A strategy executes the commands
    /// whose ids it knows and fills their results; a command that reaches the base is answered
    /// with ErrorCodes.CommandNotImplemented.
    /// </summary>
    public abstract class ServerCommandInvokerStrategy : IDisposable
    {
        /// <summary>
        /// Executes the command on the running program and fills cmd.Result.
        /// </summary>
        public virtual void ExecuteCommand(ICommand cmd)
        {
            cmd.Result.ErrorCode = (int)ErrorCodes.CommandNotImplemented;
        }

        public virtual void Dispose()
        {
        }
    }
}
