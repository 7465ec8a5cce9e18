using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using static Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Model;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetAlignmentObjectIdsCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetAlignmentObjectIdsCommandStrategy()
            : base()
        {
            // log4net returns the same logger for the same type, so building several instances
            // does not create extra loggers.
            m_log = LogManager.GetLogger(typeof(GetAlignmentObjectIdsCommandStrategy));
        }
    }
}
