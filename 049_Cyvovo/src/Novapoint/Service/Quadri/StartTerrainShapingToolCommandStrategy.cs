/*
 * Creates a log4net logger named after this strategy. No command handling is added here, so
 * ExecuteCommand behaves as the ServerCommandInvokerStrategy base defines it.
 */
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class StartTerrainShapingToolCommandStrategy : ServerCommandInvokerStrategy
    {
        // get a reference to the logger
        protected log4net.ILog m_log;
        public StartTerrainShapingToolCommandStrategy()
        {
            m_log = log4net.LogManager.GetLogger(typeof(StartTerrainShapingToolCommandStrategy));
        }
    }
}
