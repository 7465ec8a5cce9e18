/*
 * Command strategy class derived from ServerCommandInvokerStrategy; its body holds only a logger
 * field, which the constructor fills with a log4net logger named for this type.
 */
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for CalculateTopologyInTempQuadriCommandStrategy.
	/// </summary>
	public class CalculateTopologyInTempQuadriCommandStrategy : ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Null until the constructor runs, and nothing else in this class assigns it.
		/// </summary>
		protected ILog m_log;

		public CalculateTopologyInTempQuadriCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof (CalculateTopologyInTempQuadriCommandStrategy));
		}
	}
}
