/*
 * Command strategy derived from ServerCommandInvokerStrategy that contains only a logger, which
 * its constructor obtains from log4net for this type.
 */
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Core;
using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Service;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Core;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for GetStationFromKM.
	/// </summary>
	public class GetStationFromKMCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Stays null until the constructor runs, and nothing else in this class assigns it.
		/// </summary>
		protected ILog m_log;

		public GetStationFromKMCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(GetStationFromKMCommandStrategy));
		}
	}
}
