/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its
 * type; this class declares no ExecuteCommand override.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Commands.Errors;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskDefinitionVersionCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTaskDefinitionVersionCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskDefinitionVersionCommandStrategy));
        }
	}
}
