/*
 * Derives from ServerCommandInvokerStrategy and gets a log4net logger named after its own type in
 * the constructor; it declares no override of ExecuteCommand.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTMGReg3CommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTMGReg3CommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTMGReg3CommandStrategy));
        }
	}
}
