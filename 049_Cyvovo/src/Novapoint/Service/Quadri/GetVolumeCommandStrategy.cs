/*
 * Declares a ServerCommandInvokerStrategy subclass that holds a log4net logger for its type,
 * created when an instance is constructed.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Core.Math;


namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for GetVolumeCommandStrategy.
	/// </summary>
	public class GetVolumeCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Private, so derived classes cannot reach this logger and need their own.
		/// </summary>
		private ILog m_log;

		public GetVolumeCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(GetVolumeCommandStrategy));
		}
	}
}
