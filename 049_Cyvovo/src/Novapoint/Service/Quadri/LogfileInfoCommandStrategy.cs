/*
 * Server command strategy whose shown code only sets up a logger named after the class.
 */
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class LogfileInfoCommandStrategy : ServerCommandInvokerStrategy
    {
        protected log4net.ILog m_log;
        public LogfileInfoCommandStrategy()
            : base()
        {

			m_log = log4net.LogManager.GetLogger(typeof(LogfileInfoCommandStrategy));
        }

    }
}
