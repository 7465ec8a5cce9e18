/*
 * Command strategy on ServerCommandInvokerStrategy whose constructor only obtains a log4net logger
 * keyed by this class's type.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for BatchUpdateCommandStrategy.
	/// </summary>
	public class BatchUpdateCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Protected, so derived strategies can log through the same logger.
		/// </summary>
		protected ILog m_log;

		public BatchUpdateCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(BatchUpdateCommandStrategy));
		}
	}
}
