/*
 * Declares a command strategy derived from ServerCommandInvokerStrategy whose constructor, after
 * the base constructor, obtains a log4net logger for its own type.
 */
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Core;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class ExecuteCoordinateOperationCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Per-type logger, set once in the constructor; protected so derived strategies log under
        /// the same name.
        /// </summary>
        protected ILog m_log;
        public ExecuteCoordinateOperationCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(ExecuteCoordinateOperationCommandStrategy));
        }
    }
}
