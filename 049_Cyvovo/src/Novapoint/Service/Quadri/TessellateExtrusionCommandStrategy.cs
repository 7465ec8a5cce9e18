/*
 * Declares a server command strategy with one static log4net logger shared by all instances, and a
 * chord height field that the constructor leaves at zero.
 */
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core;
using log4net;

namespace Cyvovo.Novapoint.Service.Quadri
{
	public class TessellateExtrusionCommandStrategy : Server.CommandStrategies.ServerCommandInvokerStrategy
	{
		/// <summary>
		/// Log4Net logger.
		/// </summary>
		protected static log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(TessellateExtrusionCommandStrategy));

		/// <summary>
		/// Chord height attribute.
		/// </summary>
		protected double m_chordHeight;

		/// <summary>
		/// Constructor.
		/// </summary>
		public TessellateExtrusionCommandStrategy() : base()
		{
		}
	}
}
