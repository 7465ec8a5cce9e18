/*
 * Declares a strategy class derived from ServerCommandInvokerStrategy; its constructor runs the
 * base constructor and then assigns a log4net logger.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class DeleteTMGReg6CommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Logger named after this class's type, so its messages can be filtered on their own;
        /// protected so that subclasses share it.
        /// </summary>
        protected ILog m_log;
        public DeleteTMGReg6CommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(DeleteTMGReg6CommandStrategy));
        }
    }
}
