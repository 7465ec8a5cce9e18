/*
 * Declares a ServerCommandInvokerStrategy subclass that holds just a logger, obtained from log4net
 * for this type in the constructor.
 */
using log4net;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for CloseTempQuadriCommandStrategy.
	/// </summary>
	public class CloseTempQuadriCommandStrategy: ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Set once per instance by the constructor below.
		/// </summary>
		protected ILog m_log;

		public CloseTempQuadriCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(CloseTempQuadriCommandStrategy));
		}
	}
}
