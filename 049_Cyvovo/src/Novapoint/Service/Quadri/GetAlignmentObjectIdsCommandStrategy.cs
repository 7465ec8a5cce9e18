using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Novapoint;
using Cyvovo.Novapoint.Core;
using Novapoint.Core.QuadriModel;
using Cyvovo.Core.Model;
using Cyvovo.Core.Sql;
using log4net;
using ULogger = Cyvovo.Novapoint.Service.Utility.Logger;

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
