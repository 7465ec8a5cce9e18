/*
 * Creates a log4net logger named after GetSectionCommandStrategy at construction; command
 * execution is left entirely to the inherited ServerCommandInvokerStrategy behaviour.
 */
using log4net;

using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetSectionCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetSectionCommandStrategy() : base()
        {
            m_log = LogManager.GetLogger(typeof(GetSectionCommandStrategy));
        }
    }
}
