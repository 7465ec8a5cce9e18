/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its own
 * type.
 */
using Cyvovo.Novapoint.Service.Commands;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SaveAlignmentObjectIdsCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		protected ILog m_log;

		public SaveAlignmentObjectIdsCommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(SaveAlignmentObjectIdsCommandStrategy));
		}
	}
}
