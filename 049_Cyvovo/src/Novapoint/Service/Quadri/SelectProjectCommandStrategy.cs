/*
 * Declares a server command strategy whose constructor creates a log4net logger for its own type,
 * and which overrides no command handling.
 */
using Cyvovo.Novapoint.Service.Commands;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SelectProjectCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public SelectProjectCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SelectProjectCommandStrategy));
		}



	}
}
