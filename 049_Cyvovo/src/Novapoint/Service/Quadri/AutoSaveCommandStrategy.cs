/*
 * Declares a command strategy derived from ServerCommandInvokerStrategy that only sets up a
 * per-instance log4net logger named after its own type.
 */
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using log4net;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core;
using Cyvovo.Core.Model;
using System.Windows.Forms;
namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for AutoSaveCommandStrategy.
	/// </summary>
	public class AutoSaveCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Assigned once in the constructor, and each instance holds its own reference.
		/// </summary>
		protected ILog m_log;

		public AutoSaveCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(AutoSaveCommandStrategy));
		}
	}
}
