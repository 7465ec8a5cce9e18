/*
 * Command strategy that only creates a log4net logger for its own type in its constructor; command
 * handling comes from the ServerCommandInvokerStrategy base.
 */
using log4net;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.IO.Quadri;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetObjectNameIdCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Private, unlike the protected logger fields of the sibling strategies.
        /// </summary>
        private ILog m_log;

        public GetObjectNameIdCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetObjectNameIdCommandStrategy));
        }

    }

}
