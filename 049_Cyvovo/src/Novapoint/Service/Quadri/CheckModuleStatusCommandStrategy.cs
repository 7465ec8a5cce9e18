/*
 * Command strategy derived from ServerCommandInvokerStrategy whose only own work is creating a
 * log4net logger named for this class at construction.
 */
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for CheckModuleStatusCommandStrategy.
	/// </summary>
	public class CheckModuleStatusCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Protected, so subclasses share this per-instance logger.
		/// </summary>
		protected ILog m_log;

		public CheckModuleStatusCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(CheckModuleStatusCommandStrategy));
		}
	}
}
