/*
 * Declares a ServerCommandInvokerStrategy subclass whose constructor only fetches a log4net logger
 * keyed by this class's type.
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
	/// Summary description for GetReflinkFromAlignmentCommandStrategy.
	/// </summary>
	public class GetReflinkFromAlignmentCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Protected and per instance, so derived strategies can log through it once constructed.
		/// </summary>
		protected ILog m_log;

		public GetReflinkFromAlignmentCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(GetReflinkFromAlignmentCommandStrategy));
		}
	}
}
