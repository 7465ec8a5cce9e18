/*
 * Declares a ServerCommandInvokerStrategy subclass that keeps one static log4net logger for its
 * type and has an empty constructor.
 */
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for GetStationNumberCommandStrategy.
	/// </summary>
	public class GetStationNumberCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Static, so the logger is created once when the type initialises and shared by all
		/// instances, leaving the constructor nothing to set.
		/// </summary>
		protected static ILog m_log = log4net.LogManager.GetLogger(typeof(GetStationNumberCommandStrategy));

		public GetStationNumberCommandStrategy()
		{
		}
	}
}
