/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its
 * type; no ExecuteCommand override is declared in this class.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskAttachmentsCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTaskAttachmentsCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskAttachmentsCommandStrategy));
        }
	}
}
