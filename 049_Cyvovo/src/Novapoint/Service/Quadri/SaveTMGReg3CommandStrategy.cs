/*
 * Derives from ServerCommandInvokerStrategy and only creates a log4net logger named after its own
 * type; it overrides no base member.
 */
using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;

using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class SaveTMGReg3CommandStrategy : Cyvovo.Novapoint.Service.Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		protected ILog m_log;

		public SaveTMGReg3CommandStrategy()
		{
			m_log = LogManager.GetLogger(typeof(SaveTMGReg3CommandStrategy));
		}
	}
}
