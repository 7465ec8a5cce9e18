/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its
 * type; no ExecuteCommand override is declared here.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskWithObjectIdAsResultCommandStrategy : ServerCommandInvokerStrategy
    {
        private ILog m_log;
        public GetTaskWithObjectIdAsResultCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskWithObjectIdAsResultCommandStrategy));
        }
    }
}
