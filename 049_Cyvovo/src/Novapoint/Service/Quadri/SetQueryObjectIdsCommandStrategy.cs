/*
 * Declares a server command strategy that, in addition to what its base class does, creates a
 * log4net logger for its own type.
 */
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SetQueryObjectIdsCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger
		/// </summary>
		protected log4net.ILog m_log = null;

		public SetQueryObjectIdsCommandStrategy() : base()
		{
			m_log = log4net.LogManager.GetLogger(typeof(SetQueryObjectIdsCommandStrategy));
		}



	}
}
