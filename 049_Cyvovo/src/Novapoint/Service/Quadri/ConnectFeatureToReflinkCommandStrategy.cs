/*
 * Command strategy derived from ServerCommandInvokerStrategy that only holds a log4net logger,
 * created per instance in the constructor and named for this class.
 */
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

namespace Cyvovo.Novapoint.Service.Quadri
{
	/// <summary>
	/// Summary description for ConnectFeatureToReflinkCommandStrategy
	/// </summary>
	public class ConnectFeatureToReflinkCommandStrategy : ServerCommandInvokerStrategy
	{
		public ConnectFeatureToReflinkCommandStrategy()
		{
			m_log = log4net.LogManager.GetLogger(typeof(ConnectFeatureToReflinkCommandStrategy));
		}

		/// <summary>
		/// Declared after the constructor, but C# member order does not matter, so the
		/// constructor's assignment still targets this field.
		/// </summary>
		protected ILog m_log;
	}
}
