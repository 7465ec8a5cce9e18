/*
 * Command strategy whose only shown behaviour is binding a log4net logger to its own type in the
 * constructor; all command handling comes from the ServerCommandInvokerStrategy base.
 */
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Communication;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetQueryObjectIdsCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Protected logger, set in the constructor.
        /// </summary>
        protected ILog m_log;

        public GetQueryObjectIdsCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetQueryObjectIdsCommandStrategy));
        }
    }
}
