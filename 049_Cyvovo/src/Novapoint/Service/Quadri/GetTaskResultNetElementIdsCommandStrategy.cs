/*
 * Command strategy derived from ServerCommandInvokerStrategy whose only own behaviour is creating
 * a log4net logger named after this class in the constructor.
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
	/// Summary description for GetTaskResultNetElementIdsCommandStrategy.
	/// </summary>
	public class GetTaskResultNetElementIdsCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Protected and per instance, so subclasses can log through it.
		/// </summary>
		protected ILog m_log;

		public GetTaskResultNetElementIdsCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(GetTaskResultNetElementIdsCommandStrategy));
		}
	}
}
