/*
 * Server command strategy whose constructor only creates a class-named logger.
 */
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class LockTaskCommandStrategy : ServerCommandInvokerStrategy
    {
        protected log4net.ILog m_log;

        public LockTaskCommandStrategy() : base()
        {
            m_log = log4net.LogManager.GetLogger(typeof(LockTaskCommandStrategy));
        }
    }
}
