/*
 * Declares a command strategy derived from ServerCommandInvokerStrategy that, once constructed,
 * holds a log4net logger named after its own type.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetCurrentCrsCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Per-type logger, set after the base constructor; protected for subclasses.
        /// </summary>
        protected ILog m_log;

        public GetCurrentCrsCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetCurrentCrsCommandStrategy));
        }
}
}
