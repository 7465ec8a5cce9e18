/*
 * Derives from ServerCommandInvokerStrategy; its constructor only creates a log4net logger named
 * after the type, and the class declares no ExecuteCommand override of its own.
 */
using log4net;
using Cyvovo.Beldalio.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Core;
using Cyvovo.Beldalio.Service.Quadri;
using Cyvovo.Core.CoordinateOperations;

namespace Cyvovo.Beldalio.Service.Quadri
{
    public class GetTaskDefinitionFeatureTypeIdCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;
        public GetTaskDefinitionFeatureTypeIdCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetTaskDefinitionFeatureTypeIdCommandStrategy));
        }
	}
}
