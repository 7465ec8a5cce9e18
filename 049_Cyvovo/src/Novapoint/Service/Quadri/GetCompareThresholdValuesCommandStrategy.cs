/*
 * Declares a command strategy based on ServerCommandInvokerStrategy; construction runs the base
 * constructor, then assigns a log4net logger named after this class.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetCompareThresholdValuesCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Per-class logger, so messages from this strategy can be told apart from other
        /// strategies' output.
        /// </summary>
        protected ILog m_log;
        public GetCompareThresholdValuesCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetCompareThresholdValuesCommandStrategy));
        }
    }
}
